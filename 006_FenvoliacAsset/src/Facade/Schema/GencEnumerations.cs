using System;
using System.Diagnostics;

namespace Fenvolia.cAsset.Facade.Schema {
	/// <summary>
	/// Enumerations that define the sets of Gen-C asset data that can be scanned for.
	/// </summary>
	[Flags]
	public enum AssetType {
		/// <summary>The bitmask used by the scanner to scan everything.</summary>
		ALL = 1,

		/// <summary>This element is superseded by the COMPUTER_SYSTEM element.</summary>
		SUMMARY = 2,

		/// <summary>AKA <see cref="D:InfraredDevice"/></summary>
		INFRARED_DEVICES = 4,

		/// <summary>AKA <see cref="D:IdeController"/></summary>
		IDE_CONTROLLERS = 8,

		/// <summary>AKA <see cref="D:FloppyController"/></summary>
		FLOPPY_CONTROLLERS = 16,

		/// <summary>deprecated AKA <see cref="D:FloppyDrive"/></summary>
		FLOPPY_DRIVES = 32,

		/// <summary>AKA <see cref="D:PortConnector"/></summary>
		PORT_CONNECTORS = 64,

		/// <summary>AKA <see cref="D:Process"/></summary>
		PROCESSES = 128,

		/// <summary>AKA <see cref="D:ParallelPort"/></summary>
		PARALLEL_PORTS = 256,

		/// <summary>AKA <see cref="D:SerialPort"/></summary>
		SERIAL_PORTS = 512,

		/// <summary>AKA <see cref="D:Modem"/></summary>
		MODEMS = 1024,

		/// <summary>AKA <see cref="D:SystemSlot"/></summary>
		SYSTEM_SLOTS = 2048,

		/// <summary>AKA <see cref="D:DesktopMonitor"/></summary>
		DESKTOP_MONITORS = 4096,

		/// <summary>AKA <see cref="D:VideoController"/></summary>
		VIDEO_CONTROLLERS = 8192,

		/// <summary>AKA <see cref="D:CdromDrive"/></summary>
		CDROM_DRIVES = 16384,

		/// <summary>AKA <see cref="D:Bios"/></summary>
		BIOS = 32768,

		/// <summary>AKA BaseService</summary>
		BASE_SERVICES = 65536,

		/// <summary>AKA <see cref="D:PcmciaController"/></summary>
		PCMCIA_CONTROLLERS = 131072,

		/// <summary>AKA <see cref="D:PointingDevice"/></summary>
		POINTING_DEVICES = 262144,

		/// <summary>AKA <see cref="D:Keyboard"/></summary>
		KEYBOARDS = 524288,

		/// <summary>AKA <see cref="D:PhysicalMemoryDevice"/></summary>
		PHYSICAL_MEMORY_DEVICES = 1048576,

		/// <summary>AKA <see cref="D:ComputerSystem"/></summary>
		COMPUTER_SYSTEM = 2097152,

		/// <summary>AKA <see cref="D:NetworkAdapter"/></summary>
		NETWORK_ADAPTERS = 4194304,

		/// <summary>AKA <see cref="D:Processor"/></summary>
		PROCESSORS = 8388608,

		/// <summary>AKA <see cref="D:DiskDrive"/></summary>
		DISK_DRIVES = 16777216,

		/// <summary>AKA <see cref="D:LogicalDriveConfiguration"/></summary>
		LOGICAL_DRIVES = 33554432,

		/// <summary>AKA <see cref="D:HotFix"/></summary>
		HOT_FIXES = 67108864,

		/// <summary>AKA <see cref="D:OperatingSystem"/></summary>
		OPERATING_SYSTEM = 134217728,

		/// <summary>AKA <see cref="D:SoftwareTitle"/></summary>
		SOFTWARE_TITLES = 268435456,

		/// <summary>The five core areas in one bit: BIOS, computer system, network adapters, processors
		/// and operating system. Asset.Fill and Asset.ContainsAssetType expand it.</summary>
		CONSOLIDATED_AREAS = 536870912,

		/// <summary>IP address, mac address, ports, device type, etc</summary>
		SNMP_SUMMARY = 1073741824
	}



	/// <summary>
	/// When an asset property is added to the schema, we can specify how the asset property
	/// is stored under a given Asset.   Sometimes an asset property is simple with a native .Net
	/// value being stored, but sometimes an asset property is comple, with multiple
	/// subproperties being stored.   NativeAndString and NativeAndStringArray are used
	/// to store those complex properties.
	/// </summary>
	[Serializable]
	public enum PersistAsType {
		/// <summary>
		/// None.
		/// </summary>
		None = 0,

		/// <summary>
		/// Native .Net value type.  String is also a native type.  However, we decided
		/// when the code was first written for this that string should be treated as if
		/// NativeAndString has been specified.
		/// </summary>
		Native = 1,

		/// <summary>
		/// Complex assets where we want to store the native value, but we also want
		/// to store a string representation. 
		/// </summary>
		NativeAndString = 2,

		/// <summary>
		/// Complex assets where we want to store the native value, but we also want
		/// to store a string representation.  The assumption here is that the delimiter
		/// for each stringvalue to concatenate all the values to one string is comma.
		/// </summary>
		NativeAndStringArray = 3
	}



	/// <summary>
	/// Indicates what a given property represents
	/// </summary>
	public enum AssetPropertyUnitType {
		/// <summary>
		/// No unit.
		/// </summary>
		None,

		/// <summary>
		/// Megahertz.
		/// </summary>
		MHz,

		/// <summary>
		///  Bits per second.
		/// </summary>
		BPS,

		/// <summary>
		/// Bit.
		/// </summary>
		Bit,

		/// <summary>
		/// Bits.
		/// </summary>
		Bits,

		/// <summary>
		/// Bytes.
		/// </summary>
		Bytes,

		/// <summary>
		/// KBytes.
		/// </summary>
		KBytes,

		/// <summary>
		/// Seconds.
		/// </summary>
		Seconds,

		/// <summary>
		/// Percent.
		/// </summary>
		Percent,

		/// <summary>
		/// UTC Minutes.
		/// </summary>
		UTCMinutes,

		/// <summary>
		/// PixelsPerInch.
		/// </summary>
		PixelsPerInch
	}
}
