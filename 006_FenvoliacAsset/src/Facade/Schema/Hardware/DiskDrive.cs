using System;
using System.Xml.Serialization;
using System.Management;
using Fenvolia.cAsset.Facade;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// DiskDrive.
	/// </summary>
	[AssetClass(Caption="Disk Drive", Description="")]
	[Serializable]
	public class DiskDrive : AssetBase
	{
		/// <summary>The BytesPerSector property</summary>
		internal uint _bytesPerSector;

		/// <summary>The InterfaceType property</summary>
		internal string _interfaceType = string.Empty;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Model property</summary>
		internal string _model = string.Empty;

		/// <summary>The Partitions property</summary>
		internal Fenvolia.cAsset.Facade.Schema.Hardware.DiskPartitionCollection _partitions;

		/// <summary>The SectorsPerTrack property</summary>
		internal uint _sectorsPerTrack;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		/// <summary>The TotalCylinders property</summary>
		internal ulong _totalCylinders;

		/// <summary>The TotalHeads property</summary>
		internal uint _totalHeads;

		/// <summary>The TotalSectors property</summary>
		internal ulong _totalSectors;

		/// <summary>The TotalTracks property</summary>
		internal ulong _totalTracks;

		/// <summary>The TracksPerCylinder property</summary>
		internal uint _tracksPerCylinder;

		public DiskDrive()
		{
			// Partitions starts as an empty collection so callers can add to it without a null
			// check. The setter can still replace it, null included.
			this._partitions = new DiskPartitionCollection();
		}

		/// <summary>Gets The BytesPerSector property value.</summary>
		/// <value>Number of bytes in each sector for the physical disk drive.</value>
		[AssetPropertyAttribute(Caption="Bytes Per Sector", Description="Number of bytes in each sector for the physical disk drive.", Type=typeof(uint), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty BytesPerSector
		{
			// Bytes units on a uint value go through byte scaling, so 512 shows as "512 bytes" and
			// 4096 shows as "4 KB".
			get { return new AssetProperty(this.GetType(), "BytesPerSector", this._bytesPerSector); }
		}

		/// <summary>Gets The InterfaceType property value.</summary>
		/// <value>Interface type of physical disk drive.</value>
		[AssetPropertyAttribute(Caption="Interface Type", Description="Interface type of physical disk drive.", Type=typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty InterfaceType
		{
			// An unset interface type stays empty, and an empty value is displayed as an empty
			// string.
			get { return new AssetProperty(this.GetType(), "InterfaceType", this._interfaceType); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Name of the disk drive manufacturer.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the disk drive manufacturer.", Type=typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Manufacturer
		{
			// Each getter builds a new AssetProperty, so changes to its Caption or Description are
			// not kept.
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Model property value.</summary>
		/// <value>Manufacturer's model number of the disk drive.</value>
		[AssetPropertyAttribute(Caption="Model", Description="Manufacturer's model number of the disk drive.", Type=typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Model
		{
			// The name string must equal the C# property name, since the attribute is found by
			// reflection on that name.
			get { return new AssetProperty(this.GetType(), "Model", this._model); }
		}

		/// <summary>Gets The SectorsPerTrack property value.</summary>
		/// <value>Number of sectors in each track for this physical disk drive.</value>
		[AssetPropertyAttribute(Caption="Sectors Per Track", Description="Number of sectors in each track for this physical disk drive.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty SectorsPerTrack
		{
			get { return new AssetProperty(this.GetType(), "SectorsPerTrack", this._sectorsPerTrack); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.", Type=typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}

		/// <summary>Gets The TotalCylinders property value.</summary>
		/// <value>Total number of cylinders on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.</value>
		[AssetPropertyAttribute(Caption="Cylinders", Description="Total number of cylinders on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty TotalCylinders
		{
			// No Units, so the ulong count shows as its plain number.
			get { return new AssetProperty(this.GetType(), "TotalCylinders", this._totalCylinders); }
		}

		/// <summary>Gets The TotalHeads property value.</summary>
		/// <value>Total number of heads on the disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.</value>
		[AssetPropertyAttribute(Caption="Heads", Description="Total number of heads on the disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty TotalHeads
		{
			get { return new AssetProperty(this.GetType(), "TotalHeads", this._totalHeads); }
		}

		/// <summary>Gets The TotalSectors property value.</summary>
		/// <value>Total number of sectors on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.</value>
		[AssetPropertyAttribute(Caption="Sectors", Description="Total number of sectors on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.", Type=typeof(ulong))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty TotalSectors
		{
			// No Units is set, so the sector count is shown as a number and is not turned into a
			// size.
			get { return new AssetProperty(this.GetType(), "TotalSectors", this._totalSectors); }
		}

		/// <summary>Gets The TotalTracks property value.</summary>
		/// <value>Total number of tracks on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.</value>
		[AssetPropertyAttribute(Caption="Tracks", Description="Total number of tracks on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.", Type=typeof(ulong))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty TotalTracks
		{
			get { return new AssetProperty(this.GetType(), "TotalTracks", this._totalTracks); }
		}

		/// <summary>Gets The TracksPerCylinder property value.</summary>
		/// <value>Number of tracks in each cylinder on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.</value>
		[AssetPropertyAttribute(Caption="Tracks Per Cylinder", Description="Number of tracks in each cylinder on the physical disk drive. Note: the value for this property is obtained through extended functions of BIOS interrupt 13h. The value may be inaccurate if the drive uses a translation scheme to support high capacity disk sizes. Consult the manufacturer for accurate drive specifications.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty TracksPerCylinder
		{
			get { return new AssetProperty(this.GetType(), "TracksPerCylinder", this._tracksPerCylinder); }
		}

		/// <summary>Gets an array of Fenvolia.cAsset.Facade.Schema.Hardware.DiskPartition objects.</summary>
		public Fenvolia.cAsset.Facade.Schema.Hardware.DiskPartitionCollection Partitions
		{
			// Partitions is a plain collection, not an AssetProperty, so it has no caption,
			// mapping or display text from attributes.
			get { return this._partitions; }
			set { this._partitions = value; }
		}
	}

	/// <summary>
	/// DiskDrive collection.
	/// </summary>
	[Serializable]
	public class DiskDriveCollection : System.Collections.CollectionBase
	{
		public DiskDriveCollection()
		{
		}
		public DiskDriveCollection(DiskDrive instance)
		{
			this.Add(instance);
		}
		public virtual void Add(DiskDrive obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual DiskDrive this[int index]
		{
			get
			{
				// Casts on read; an item that is not a DiskDrive, added through IList, throws
				// InvalidCastException here.
				return (DiskDrive)this.List[index];
			}
		}
	}
}
