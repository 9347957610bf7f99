using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// SerialPort. Maps the WMI class Win32_SerialPort; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Serial Port", Description="Represents a serial port on a computer system.")]
	[Serializable]
	public class SerialPort : AssetBase
	{
		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DeviceID property</summary>
		internal string _deviceID = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public SerialPort()
		{
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the serial port.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the serial port.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DeviceID property value.</summary>
		/// <value>Unique identifier of the serial port with other devices on the system.</value>
		[AssetPropertyAttribute(Caption="Device ID", Description="Unique identifier of the serial port with other devices on the system.", Type=typeof(string))]
		public AssetProperty DeviceID
		{
			get { return new AssetProperty(this.GetType(), "DeviceID", this._deviceID); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the serial port is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the serial port is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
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
	/// SerialPort collection.
	/// </summary>
	[Serializable]
	public class SerialPortCollection : System.Collections.CollectionBase
	{
		public SerialPortCollection()
		{
		}
		public SerialPortCollection(SerialPort instance)
		{
			this.Add(instance);
		}
		public virtual void Add(SerialPort obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual SerialPort this[int index]
		{
			get
			{
				return (SerialPort)this.List[index];
			}
		}
	}
}
