using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// PhysicalMemory. Maps the WMI class Win32_PhysicalMemory; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Physical Memory", Description="Represents a physical memory device located on a computer system.")]
	[Serializable]
	public class PhysicalMemory : AssetBase
	{
		/// <summary>The BankLabel property</summary>
		internal string _bankLabel = string.Empty;

		/// <summary>The Capacity property</summary>
		internal ulong _capacity;

		/// <summary>The DataWidth property</summary>
		internal ushort _dataWidth;

		/// <summary>The DeviceLocator property</summary>
		internal string _deviceLocator = string.Empty;

		/// <summary>The FormFactor property</summary>
		internal ushort _formFactor;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The MemoryType property</summary>
		internal ushort _memoryType;

		/// <summary>The Model property</summary>
		internal string _model = string.Empty;

		/// <summary>The PositionInRow property</summary>
		internal uint _positionInRow;

		/// <summary>The TotalWidth property</summary>
		internal ushort _totalWidth;

		/// <summary>
		/// The TypeDetail property. It is a bit map, and AssetProperty reads a bit-mapped value as a
		/// boxed int, so the WMI uint16 is held widened to int.
		/// </summary>
		internal int _typeDetail;

		public PhysicalMemory()
		{
		}

		/// <summary>Gets The BankLabel property value.</summary>
		/// <value>Physically labeled bank where the memory is located.</value>
		[AssetPropertyAttribute(Caption="Bank Label", Description="Physically labeled bank where the memory is located.", Type=typeof(string))]
		public AssetProperty BankLabel
		{
			get { return new AssetProperty(this.GetType(), "BankLabel", this._bankLabel); }
		}

		/// <summary>Gets The Capacity property value.</summary>
		/// <value>Total capacity of the physical memory.</value>
		[AssetPropertyAttribute(Caption="Capacity", Description="Total capacity of the physical memory.", Type=typeof(ulong), Units=AssetPropertyUnitType.Bytes)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty Capacity
		{
			get { return new AssetProperty(this.GetType(), "Capacity", this._capacity); }
		}

		/// <summary>Gets The DataWidth property value.</summary>
		/// <value>Data width of the physical memory, in bits.</value>
		[AssetPropertyAttribute(Caption="Data Width", Description="Data width of the physical memory, in bits.", Type=typeof(ushort), Units=AssetPropertyUnitType.Bits)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty DataWidth
		{
			get { return new AssetProperty(this.GetType(), "DataWidth", this._dataWidth); }
		}

		/// <summary>Gets The DeviceLocator property value.</summary>
		/// <value>Label of the socket or circuit board that holds the memory.</value>
		[AssetPropertyAttribute(Caption="Device Locator", Description="Label of the socket or circuit board that holds the memory.", Type=typeof(string))]
		public AssetProperty DeviceLocator
		{
			get { return new AssetProperty(this.GetType(), "DeviceLocator", this._deviceLocator); }
		}

		/// <summary>Gets The FormFactor property value.</summary>
		/// <value>Implementation form factor for the chip.</value>
		[AssetPropertyAttribute(Caption="Form Factor", Description="Implementation form factor for the chip.", Type=typeof(ushort), Values=new string[] {"Unknown", "Other", "SIP", "DIP", "ZIP", "SOJ", "Proprietary", "SIMM", "DIMM", "TSOP", "PGA", "RIMM", "SODIMM", "SRIMM", "SMD", "SSMP", "QFP", "TQFP", "SOIC", "LCC", "PLCC", "BGA", "FPBGA", "LGA"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty FormFactor
		{
			get { return new AssetProperty(this.GetType(), "FormFactor", this._formFactor); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Name of the organization responsible for producing the physical element.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the organization responsible for producing the physical element.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The MemoryType property value.</summary>
		/// <value>Type of physical memory.</value>
		[AssetPropertyAttribute(Caption="Memory Type", Description="Type of physical memory.", Type=typeof(ushort), Values=new string[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "24", "25"}, ValueMap=new string[] {"Unknown", "Other", "DRAM", "Synchronous DRAM", "Cache DRAM", "EDO", "EDRAM", "VRAM", "SRAM", "RAM", "ROM", "Flash", "EEPROM", "FEPROM", "EPROM", "CDRAM", "3DRAM", "SDRAM", "SGRAM", "RDRAM", "DDR", "DDR2", "DDR2 FB-DIMM", "DDR3", "FBD2"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty MemoryType
		{
			get { return new AssetProperty(this.GetType(), "MemoryType", this._memoryType); }
		}

		/// <summary>Gets The Model property value.</summary>
		/// <value>Name for the physical element.</value>
		[AssetPropertyAttribute(Caption="Model", Description="Name for the physical element.", Type=typeof(string))]
		public AssetProperty Model
		{
			get { return new AssetProperty(this.GetType(), "Model", this._model); }
		}

		/// <summary>Gets The PositionInRow property value.</summary>
		/// <value>Position of the physical memory in a row.</value>
		[AssetPropertyAttribute(Caption="Position In Row", Description="Position of the physical memory in a row.", Type=typeof(uint))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty PositionInRow
		{
			get { return new AssetProperty(this.GetType(), "PositionInRow", this._positionInRow); }
		}

		/// <summary>Gets The TotalWidth property value.</summary>
		/// <value>Total width, in bits, of the physical memory, including check or error correction bits.</value>
		[AssetPropertyAttribute(Caption="Total Width", Description="Total width, in bits, of the physical memory, including check or error correction bits.", Type=typeof(ushort), Units=AssetPropertyUnitType.Bits)]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty TotalWidth
		{
			get { return new AssetProperty(this.GetType(), "TotalWidth", this._totalWidth); }
		}

		/// <summary>Gets The TypeDetail property value.</summary>
		/// <value>Type of physical memory represented.</value>
		[AssetPropertyAttribute(Caption="Type Detail", Description="Type of physical memory represented.", Type=typeof(int), BitMap=new string[] {"Reserved", "Other", "Unknown", "Fast-paged", "Static column", "Pseudo-static", "RAMBUS", "Synchronous", "CMOS", "EDO", "Window DRAM", "Cache DRAM", "Non-volatile"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty TypeDetail
		{
			get { return new AssetProperty(this.GetType(), "TypeDetail", this._typeDetail); }
		}
	}

	/// <summary>
	/// PhysicalMemory collection.
	/// </summary>
	[Serializable]
	public class PhysicalMemoryCollection : System.Collections.CollectionBase
	{
		public PhysicalMemoryCollection()
		{
		}
		public PhysicalMemoryCollection(PhysicalMemory instance)
		{
			this.Add(instance);
		}
		public virtual void Add(PhysicalMemory obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual PhysicalMemory this[int index]
		{
			get
			{
				return (PhysicalMemory)this.List[index];
			}
		}
	}
}
