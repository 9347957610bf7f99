using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// DiskPartition. Maps the WMI class Win32_DiskPartition; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Disk Partition", Description="Represents the capabilities and management capacity of a partitioned area of a physical disk.")]
	[Serializable]
	public class DiskPartition : AssetBase
	{
		/// <summary>The BlockSize property</summary>
		internal ulong _blockSize;

		/// <summary>The Bootable property</summary>
		internal bool _bootable;

		/// <summary>The BootPartition property</summary>
		internal bool _bootPartition;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The NumberOfBlocks property</summary>
		internal ulong _numberOfBlocks;

		/// <summary>The PrimaryPartition property</summary>
		internal bool _primaryPartition;

		/// <summary>The Size property</summary>
		internal ulong _size;

		/// <summary>The Type property</summary>
		internal string _type = string.Empty;

		public DiskPartition()
		{
		}

		/// <summary>Gets The BlockSize property value.</summary>
		/// <value>Size, in bytes, of the blocks that form this storage extent.</value>
		[AssetPropertyAttribute(Caption="Block Size", Description="Size, in bytes, of the blocks that form this storage extent.", Type=typeof(ulong), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty BlockSize
		{
			get { return new AssetProperty(this.GetType(), "BlockSize", this._blockSize); }
		}

		/// <summary>Gets The Bootable property value.</summary>
		/// <value>Indicates whether the computer can be booted from this partition.</value>
		[AssetPropertyAttribute(Caption="Bootable", Description="Indicates whether the computer can be booted from this partition.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty Bootable
		{
			get { return new AssetProperty(this.GetType(), "Bootable", this._bootable); }
		}

		/// <summary>Gets The BootPartition property value.</summary>
		/// <value>Partition is the active partition.</value>
		[AssetPropertyAttribute(Caption="Boot Partition", Description="Partition is the active partition.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty BootPartition
		{
			get { return new AssetProperty(this.GetType(), "BootPartition", this._bootPartition); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the partition is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the partition is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The NumberOfBlocks property value.</summary>
		/// <value>Total number of consecutive blocks that form this storage extent.</value>
		[AssetPropertyAttribute(Caption="Number Of Blocks", Description="Total number of consecutive blocks that form this storage extent.", Type=typeof(ulong))]
		public AssetProperty NumberOfBlocks
		{
			get { return new AssetProperty(this.GetType(), "NumberOfBlocks", this._numberOfBlocks); }
		}

		/// <summary>Gets The PrimaryPartition property value.</summary>
		/// <value>Indicates whether this is the primary partition.</value>
		[AssetPropertyAttribute(Caption="Primary Partition", Description="Indicates whether this is the primary partition.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty PrimaryPartition
		{
			get { return new AssetProperty(this.GetType(), "PrimaryPartition", this._primaryPartition); }
		}

		/// <summary>Gets The Size property value.</summary>
		/// <value>Total size of the partition.</value>
		[AssetPropertyAttribute(Caption="Size", Description="Total size of the partition.", Type=typeof(ulong), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty Size
		{
			get { return new AssetProperty(this.GetType(), "Size", this._size); }
		}

		/// <summary>Gets The Type property value.</summary>
		/// <value>Type of the partition.</value>
		[AssetPropertyAttribute(Caption="Type", Description="Type of the partition.", Type=typeof(string))]
		public AssetProperty Type
		{
			get { return new AssetProperty(this.GetType(), "Type", this._type); }
		}
	}

	/// <summary>
	/// DiskPartition collection.
	/// </summary>
	[Serializable]
	public class DiskPartitionCollection : System.Collections.CollectionBase
	{
		public DiskPartitionCollection()
		{
		}
		public DiskPartitionCollection(DiskPartition instance)
		{
			this.Add(instance);
		}
		public virtual void Add(DiskPartition obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual DiskPartition this[int index]
		{
			get
			{
				return (DiskPartition)this.List[index];
			}
		}
	}
}
