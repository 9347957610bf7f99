using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// Modem. Maps the WMI class Win32_POTSModem; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Modem", Description="Represents the services and characteristics of a Plain Old Telephone Service (POTS) modem.")]
	[Serializable]
	public class Modem : AssetBase
	{
		/// <summary>The AttachedTo property</summary>
		internal string _attachedTo = string.Empty;

		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DeviceType property</summary>
		internal string _deviceType = string.Empty;

		/// <summary>The DriverDate property</summary>
		internal DateTime _driverDate = DateTime.MinValue;

		/// <summary>The Model property</summary>
		internal string _model = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The ProviderName property</summary>
		internal string _providerName = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public Modem()
		{
		}

		/// <summary>Gets The AttachedTo property value.</summary>
		/// <value>Port to which the POTS modem is attached.</value>
		[AssetPropertyAttribute(Caption="Attached To", Description="Port to which the POTS modem is attached.", Type=typeof(string))]
		public AssetProperty AttachedTo
		{
			get { return new AssetProperty(this.GetType(), "AttachedTo", this._attachedTo); }
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the modem.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the modem.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DeviceType property value.</summary>
		/// <value>Physical type of the modem.</value>
		[AssetPropertyAttribute(Caption="Device Type", Description="Physical type of the modem.", Type=typeof(string))]
		public AssetProperty DeviceType
		{
			get { return new AssetProperty(this.GetType(), "DeviceType", this._deviceType); }
		}

		/// <summary>Gets The DriverDate property value.</summary>
		/// <value>Date of the modem driver.</value>
		[AssetPropertyAttribute(Caption="Driver Date", Description="Date of the modem driver.", Type=typeof(DateTime))]
		public AssetProperty DriverDate
		{
			get { return new AssetProperty(this.GetType(), "DriverDate", this._driverDate); }
		}

		/// <summary>Gets The Model property value.</summary>
		/// <value>Model of the modem.</value>
		[AssetPropertyAttribute(Caption="Model", Description="Model of the modem.", Type=typeof(string))]
		public AssetProperty Model
		{
			get { return new AssetProperty(this.GetType(), "Model", this._model); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the modem is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the modem is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The ProviderName property value.</summary>
		/// <value>Network path to the computer that provides the modem services.</value>
		[AssetPropertyAttribute(Caption="Provider Name", Description="Network path to the computer that provides the modem services.", Type=typeof(string))]
		public AssetProperty ProviderName
		{
			get { return new AssetProperty(this.GetType(), "ProviderName", this._providerName); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}
	}

	/// <summary>
	/// Modem collection.
	/// </summary>
	[Serializable]
	public class ModemCollection : System.Collections.CollectionBase
	{
		public ModemCollection()
		{
		}
		public ModemCollection(Modem instance)
		{
			this.Add(instance);
		}
		public virtual void Add(Modem obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual Modem this[int index]
		{
			get
			{
				return (Modem)this.List[index];
			}
		}
	}
}
