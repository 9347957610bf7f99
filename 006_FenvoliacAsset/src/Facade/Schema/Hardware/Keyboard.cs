using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// Keyboard. Maps the WMI class Win32_Keyboard; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Keyboard", Description="Represents a keyboard installed on a computer system.")]
	[Serializable]
	public class Keyboard : AssetBase
	{
		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The PNPDeviceID property</summary>
		internal string _pnpDeviceID = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public Keyboard()
		{
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the keyboard.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the keyboard.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the keyboard is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the keyboard is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The PNPDeviceID property value.</summary>
		/// <value>Windows Plug and Play device identifier of the logical device.</value>
		[AssetPropertyAttribute(Caption="PNP Device ID", Description="Windows Plug and Play device identifier of the logical device.", Type=typeof(string))]
		public AssetProperty PNPDeviceID
		{
			get { return new AssetProperty(this.GetType(), "PNPDeviceID", this._pnpDeviceID); }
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
	/// Keyboard collection.
	/// </summary>
	[Serializable]
	public class KeyboardCollection : System.Collections.CollectionBase
	{
		public KeyboardCollection()
		{
		}
		public KeyboardCollection(Keyboard instance)
		{
			this.Add(instance);
		}
		public virtual void Add(Keyboard obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual Keyboard this[int index]
		{
			get
			{
				return (Keyboard)this.List[index];
			}
		}
	}
}
