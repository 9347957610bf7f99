using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// PointingDevice. Maps the WMI class Win32_PointingDevice; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Pointing Device", Description="Represents an input device used to point to and select regions on the display of a computer system.")]
	[Serializable]
	public class PointingDevice : AssetBase
	{
		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DeviceInterface property</summary>
		internal ushort _deviceInterface;

		/// <summary>The HardwareType property</summary>
		internal string _hardwareType = string.Empty;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The NumberOfButtons property</summary>
		internal byte _numberOfButtons;

		/// <summary>The PNPDeviceID property</summary>
		internal string _pnpDeviceID = string.Empty;

		/// <summary>The PointingType property</summary>
		internal ushort _pointingType;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public PointingDevice()
		{
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the pointing device.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the pointing device.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DeviceInterface property value.</summary>
		/// <value>Type of interface used for the pointing device.</value>
		[AssetPropertyAttribute(Caption="Device Interface", Description="Type of interface used for the pointing device.", Type=typeof(ushort), Values=new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "160", "161", "162"}, ValueMap=new string[] {"Other", "Unknown", "Serial", "PS/2", "Infrared", "HP-HIL", "Bus Mouse", "ADB (Apple Desktop Bus)", "Bus Mouse DB-9", "Bus Mouse Micro-DIN", "USB"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty DeviceInterface
		{
			get { return new AssetProperty(this.GetType(), "DeviceInterface", this._deviceInterface); }
		}

		/// <summary>Gets The HardwareType property value.</summary>
		/// <value>Type of the pointing device hardware.</value>
		[AssetPropertyAttribute(Caption="Hardware Type", Description="Type of the pointing device hardware.", Type=typeof(string))]
		public AssetProperty HardwareType
		{
			get { return new AssetProperty(this.GetType(), "HardwareType", this._hardwareType); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Name of the pointing device manufacturer.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the pointing device manufacturer.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the pointing device is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the pointing device is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The NumberOfButtons property value.</summary>
		/// <value>Number of buttons on the pointing device.</value>
		[AssetPropertyAttribute(Caption="Number Of Buttons", Description="Number of buttons on the pointing device.", Type=typeof(byte))]
		public AssetProperty NumberOfButtons
		{
			get { return new AssetProperty(this.GetType(), "NumberOfButtons", this._numberOfButtons); }
		}

		/// <summary>Gets The PNPDeviceID property value.</summary>
		/// <value>Windows Plug and Play device identifier of the logical device.</value>
		[AssetPropertyAttribute(Caption="PNP Device ID", Description="Windows Plug and Play device identifier of the logical device.", Type=typeof(string))]
		public AssetProperty PNPDeviceID
		{
			get { return new AssetProperty(this.GetType(), "PNPDeviceID", this._pnpDeviceID); }
		}

		/// <summary>Gets The PointingType property value.</summary>
		/// <value>Type of the pointing device.</value>
		[AssetPropertyAttribute(Caption="Pointing Type", Description="Type of the pointing device.", Type=typeof(ushort), Values=new string[] {"1", "2", "3", "4", "5", "6", "7", "8", "9"}, ValueMap=new string[] {"Other", "Unknown", "Mouse", "Track Ball", "Track Point", "Glide Point", "Touch Pad", "Touch Screen", "Mouse - Optical Sensor"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty PointingType
		{
			get { return new AssetProperty(this.GetType(), "PointingType", this._pointingType); }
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
	/// PointingDevice collection.
	/// </summary>
	[Serializable]
	public class PointingDeviceCollection : System.Collections.CollectionBase
	{
		public PointingDeviceCollection()
		{
		}
		public PointingDeviceCollection(PointingDevice instance)
		{
			this.Add(instance);
		}
		public virtual void Add(PointingDevice obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual PointingDevice this[int index]
		{
			get
			{
				return (PointingDevice)this.List[index];
			}
		}
	}
}
