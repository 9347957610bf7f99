using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// LogicalDrive. Maps the WMI class Win32_LogicalDisk; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Logical Drive", Description="Represents a data source that resolves to an actual local storage device on a computer system.")]
	[Serializable]
	public class LogicalDrive : AssetBase
	{
		/// <summary>The Compressed property</summary>
		internal bool _compressed;

		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The FileSystem property</summary>
		internal string _fileSystem = string.Empty;

		/// <summary>The FreeSpace property</summary>
		internal ulong _freeSpace;

		/// <summary>The MediaType property</summary>
		internal uint _mediaType;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The Size property</summary>
		internal ulong _size;

		/// <summary>The SupportsFileBasedCompression property</summary>
		internal bool _supportsFileBasedCompression;

		/// <summary>The VolumeDirty property</summary>
		internal bool _volumeDirty;

		/// <summary>The VolumeName property</summary>
		internal string _volumeName = string.Empty;

		/// <summary>The VolumeSerialNumber property</summary>
		internal string _volumeSerialNumber = string.Empty;

		public LogicalDrive()
		{
		}

		/// <summary>Gets The Compressed property value.</summary>
		/// <value>Indicates whether the logical volume exists as a single compressed entity.</value>
		[AssetPropertyAttribute(Caption="Compressed", Description="Indicates whether the logical volume exists as a single compressed entity.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty Compressed
		{
			get { return new AssetProperty(this.GetType(), "Compressed", this._compressed); }
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the logical drive.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the logical drive.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The FileSystem property value.</summary>
		/// <value>File system on the logical disk.</value>
		[AssetPropertyAttribute(Caption="File System", Description="File system on the logical disk.", Type=typeof(string))]
		public AssetProperty FileSystem
		{
			get { return new AssetProperty(this.GetType(), "FileSystem", this._fileSystem); }
		}

		/// <summary>Gets The FreeSpace property value.</summary>
		/// <value>Space available on the logical disk.</value>
		[AssetPropertyAttribute(Caption="Free Space", Description="Space available on the logical disk.", Type=typeof(ulong), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty FreeSpace
		{
			get { return new AssetProperty(this.GetType(), "FreeSpace", this._freeSpace); }
		}

		/// <summary>Gets The MediaType property value.</summary>
		/// <value>Type of media currently present in the logical drive.</value>
		[AssetPropertyAttribute(Caption="Media Type", Description="Type of media currently present in the logical drive.", Type=typeof(uint), Values=new string[] {"Format is unknown", "5 1/4-Inch Floppy Disk - 1.2 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 1.44 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 2.88 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 20.8 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 720 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 360 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 320 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 320 KB - 1024 bytes/sector", "5 1/4-Inch Floppy Disk - 180 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 160 KB - 512 bytes/sector", "Removable media other than floppy", "Fixed hard disk media", "3 1/2-Inch Floppy Disk - 120 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 640 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 640 KB - 512 bytes/sector", "5 1/4-Inch Floppy Disk - 720 KB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 1.2 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 1.23 MB - 1024 bytes/sector", "5 1/4-Inch Floppy Disk - 1.23 MB - 1024 bytes/sector", "3 1/2-Inch Floppy Disk - 128 MB - 512 bytes/sector", "3 1/2-Inch Floppy Disk - 230 MB - 512 bytes/sector", "8-Inch Floppy Disk - 256 KB - 128 bytes/sector"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty MediaType
		{
			get { return new AssetProperty(this.GetType(), "MediaType", this._mediaType); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the logical drive is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the logical drive is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The Size property value.</summary>
		/// <value>Size of the disk drive.</value>
		[AssetPropertyAttribute(Caption="Size", Description="Size of the disk drive.", Type=typeof(ulong), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty Size
		{
			get { return new AssetProperty(this.GetType(), "Size", this._size); }
		}

		/// <summary>Gets The SupportsFileBasedCompression property value.</summary>
		/// <value>Indicates whether the logical disk partition supports file-based compression.</value>
		[AssetPropertyAttribute(Caption="Supports File Based Compression", Description="Indicates whether the logical disk partition supports file-based compression.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty SupportsFileBasedCompression
		{
			get { return new AssetProperty(this.GetType(), "SupportsFileBasedCompression", this._supportsFileBasedCompression); }
		}

		/// <summary>Gets The VolumeDirty property value.</summary>
		/// <value>Indicates whether the disk requires chkdsk to be run at the next restart.</value>
		[AssetPropertyAttribute(Caption="Volume Dirty", Description="Indicates whether the disk requires chkdsk to be run at the next restart.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty VolumeDirty
		{
			get { return new AssetProperty(this.GetType(), "VolumeDirty", this._volumeDirty); }
		}

		/// <summary>Gets The VolumeName property value.</summary>
		/// <value>Volume name of the logical disk.</value>
		[AssetPropertyAttribute(Caption="Volume Name", Description="Volume name of the logical disk.", Type=typeof(string))]
		public AssetProperty VolumeName
		{
			get { return new AssetProperty(this.GetType(), "VolumeName", this._volumeName); }
		}

		/// <summary>Gets The VolumeSerialNumber property value.</summary>
		/// <value>Volume serial number of the logical disk.</value>
		[AssetPropertyAttribute(Caption="Volume Serial Number", Description="Volume serial number of the logical disk.", Type=typeof(string))]
		public AssetProperty VolumeSerialNumber
		{
			get { return new AssetProperty(this.GetType(), "VolumeSerialNumber", this._volumeSerialNumber); }
		}
	}

	/// <summary>
	/// LogicalDrive collection.
	/// </summary>
	[Serializable]
	public class LogicalDriveCollection : System.Collections.CollectionBase
	{
		public LogicalDriveCollection()
		{
		}
		public LogicalDriveCollection(LogicalDrive instance)
		{
			this.Add(instance);
		}
		public virtual void Add(LogicalDrive obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual LogicalDrive this[int index]
		{
			get
			{
				return (LogicalDrive)this.List[index];
			}
		}
	}
}
