using System;
using System.Xml.Serialization;
using Fenvolia.cAsset.Facade;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// DesktopMonitor.
	/// </summary>
	[AssetClass(Caption="Desktop Monitor", Description="")]
	[Serializable]
	public class DesktopMonitor : AssetBase
	{
		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The MonitorManufacturer property</summary>
		internal string _monitorManufacturer = string.Empty;

		/// <summary>The MonitorType property</summary>
		internal string _monitorType = string.Empty;

		/// <summary>The PixelsPerXLogicalInch property</summary>
		internal uint _pixelsPerXLogicalInch;

		/// <summary>The PixelsPerYLogicalInch property</summary>
		internal uint _pixelsPerYLogicalInch;

		/// <summary>The ScreenHeight property</summary>
		internal uint _screenHeight;

		/// <summary>The ScreenWidth property</summary>
		internal uint _screenWidth;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		/// <summary>
		/// Numeric fields default to 0 and show as "0" rather than empty. Only a value whose text
		/// is empty counts as no value.
		/// </summary>
		public DesktopMonitor()
		{
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the monitor.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the monitor.", Type=typeof(string))]
		public AssetProperty Description
		{
			// This is the monitor's own description field. The AssetProperty's Description text
			// comes from the attribute, not from this value.
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The MonitorManufacturer property value.</summary>
		/// <value>Name of the monitor manufacturer.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the monitor manufacturer.", Type=typeof(string))]
		public AssetProperty MonitorManufacturer
		{
			// The name string must equal the C# property name, not the caption. A mismatch leaves
			// caption and maps empty.
			get { return new AssetProperty(this.GetType(), "MonitorManufacturer", this._monitorManufacturer); }
		}

		/// <summary>Gets The MonitorType property value.</summary>
		/// <value>Type of monitor.</value>
		[AssetPropertyAttribute(Caption="Monitor Type", Description="Type of monitor.", Type=typeof(string))]
		public AssetProperty MonitorType
		{
			// Each getter builds a new AssetProperty, so changes made to the returned object are
			// not kept.
			get { return new AssetProperty(this.GetType(), "MonitorType", this._monitorType); }
		}

		/// <summary>Gets The PixelsPerXLogicalInch property value.</summary>
		/// <value>Resolution along the X axis (horizontal direction) of the monitor.</value>
		[AssetPropertyAttribute(Caption="Resolution X", Description="Resolution along the X axis (horizontal direction) of the monitor.", Type=typeof(uint), Units=AssetPropertyUnitType.PixelsPerInch)]
		public AssetProperty PixelsPerXLogicalInch
		{
			// PixelsPerInch appends a suffix without scaling, so 96 shows as "96 pixels per inch".
			get { return new AssetProperty(this.GetType(), "PixelsPerXLogicalInch", this._pixelsPerXLogicalInch); }
		}

		/// <summary>Gets The PixelsPerYLogicalInch property value.</summary>
		/// <value>Resolution along the Y axis (horizontal direction) of the monitor.</value>
		[AssetPropertyAttribute(Caption="Resolution Y", Description="Resolution along the Y axis (horizontal direction) of the monitor.", Type=typeof(uint), Units=AssetPropertyUnitType.PixelsPerInch)]
		public AssetProperty PixelsPerYLogicalInch
		{
			get { return new AssetProperty(this.GetType(), "PixelsPerYLogicalInch", this._pixelsPerYLogicalInch); }
		}

		/// <summary>Gets The ScreenHeight property value.</summary>
		/// <value>Logical height of the display in screen coordinates.</value>
		[AssetPropertyAttribute(Caption="Screen Height", Description="Logical height of the display in screen coordinates.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty ScreenHeight
		{
			// No Units, so the height shows as the bare number, such as 768.
			get { return new AssetProperty(this.GetType(), "ScreenHeight", this._screenHeight); }
		}

		/// <summary>Gets The ScreenWidth property value.</summary>
		/// <value>Logical width of the display in screen coordinates.</value>
		[AssetPropertyAttribute(Caption="Screen Width", Description="Logical width of the display in screen coordinates.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty ScreenWidth
		{
			get { return new AssetProperty(this.GetType(), "ScreenWidth", this._screenWidth); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}
	}

	/// <summary>
	/// DesktopMonitor collection.
	/// </summary>
	[Serializable]
	public class DesktopMonitorCollection : System.Collections.CollectionBase
	{
		public DesktopMonitorCollection()
		{
		}
		public DesktopMonitorCollection(DesktopMonitor instance)
		{
			this.Add(instance);
		}
		public virtual void Add(DesktopMonitor obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual DesktopMonitor this[int index]
		{
			get
			{
				// Casts on read; an item that is not a DesktopMonitor, added through IList, throws
				// InvalidCastException here.
				return (DesktopMonitor)this.List[index];
			}
		}
	}
}
