/*
 * Holds one operating system's settings, counters, sizes and paths as internal fields, which stay
 * at their initial values until code in the same assembly fills them. Each field is handed out
 * through a read-only property that wraps its current value in a new AssetProperty. Attributes on
 * each property give its caption, description and declared type, and where needed value names, bit
 * names, units and a persistence mode. Nothing here checks, converts or relates values; a property
 * reports whatever its field holds when it is read. Unlike PortConnector, the class derives from
 * no base class.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema.OperatingSystem
{
    /// <summary>
    /// The operating system of a scanned computer, mapped from the WMI class Win32_OperatingSystem.
    /// The scanner fills the fields; the data proxy and the asset web control read the properties.
    /// It shares its name with System.OperatingSystem, so code outside this namespace names it as
    /// OperatingSystem.OperatingSystem.
    /// </summary>
    [AssetClass(Caption = "Operating System", Description = "Represents a Windows-based operating system installed on a computer.")]
    [Serializable]
    public class OperatingSystem
    {
        #region private vars

        /// <summary>
        /// String fields start as string.Empty rather than null, so a record that was never filled
        /// reports empty text through its property.
        /// </summary>
        internal string _bootDevice = string.Empty;
        internal string _buildNumber = string.Empty;
        internal string _buildType = string.Empty;
        internal string _csdVersion = string.Empty;
        internal string _csName = string.Empty;
        /// <summary>
        /// Flags start false and numeric fields start at zero, so by value alone an unfilled record
        /// cannot be told apart from a real false or zero.
        /// </summary>
        internal bool _debug;
        internal string _description = string.Empty;
        internal bool _distributed;
        internal uint _encryptionLevel;
        internal byte _foregroundApplicationBoost;
        /// <summary>
        /// Memory and paging fields are ulong counts of kilobytes, as their properties' Units say;
        /// for example 4194304 stands for 4 GB, since 4194304 / 1024 / 1024 = 4.
        /// </summary>
        internal ulong _freePhysicalMemory;
        internal ulong _freeSpaceInPagingFiles;
        internal ulong _freeVirtualMemory;
        internal uint _largeSystemCache;
        /// <summary>
        /// DateTime.MinValue is also DateTime's default, so this initializer only makes the
        /// unfilled state explicit.
        /// </summary>
        internal DateTime _lastBootUpTime = DateTime.MinValue;
        internal uint _maxNumberOfProcesses;
        internal ulong _maxProcessMemorySize;
        internal string _name = string.Empty;
        /// <summary>
        /// Counts of licensed users, processes and users are plain uints with no bound checked
        /// here.
        /// </summary>
        internal uint _numberOfLicensedUsers;
        internal uint _numberOfProcesses;
        internal uint _numberOfUsers;
        internal uint _osLanguage;
        /// <summary>
        /// _osProductSuite and _suiteMask are signed ints that hold bit flags, and each property's
        /// attribute lists eleven bit names.
        /// </summary>
        internal int _osProductSuite;
        internal ushort _osType;
        internal uint _productType;
        internal string _registeredUser = string.Empty;
        internal string _serialNumber = string.Empty;
        /// <summary>
        /// The service pack number is kept as two ushorts, separate from the _csdVersion text, and
        /// nothing here keeps the three consistent.
        /// </summary>
        internal ushort _servicePackMajorVersion;
        internal ushort _servicePackMinorVersion;
        internal ulong _sizeStoredInPagingFiles;
        internal string _status = string.Empty;
        internal int _suiteMask;
        internal string _systemDevice = string.Empty;
        internal string _systemDirectory = string.Empty;
        /// <summary>
        /// Paths and drive letters are stored as given, with no change to case or trailing
        /// separators here.
        /// </summary>
        internal string _systemDrive = string.Empty;
        /// <summary>
        /// Total sizes are kilobytes like the free sizes, and no field ties a total to its free
        /// counterpart.
        /// </summary>
        internal ulong _totalSwapSpaceSize;
        internal ulong _totalVirtualMemorySize;
        internal ulong _totalVisibleMemorySize;
        internal string _version = string.Empty;
        internal string _windowsDirectory = string.Empty;

        #endregion

        /// <summary>
        /// Leaves every field at its initializer: empty strings, zero numbers, false flags and
        /// DateTime.MinValue dates.
        /// </summary>
        public OperatingSystem()
        {
        }

        #region public properties

        /// <summary>
        /// Each getter below builds a new AssetProperty on every read from this.GetType(), the
        /// property name as a string literal and the field's current value. Reads therefore always
        /// see the latest field value. A renamed property must have its literal renamed too.
        /// </summary>
        [AssetProperty(Caption = "Boot Device", Description = "Name of the disk drive from which the Windows operating system starts.", Type = typeof(string))]
        public AssetProperty BootDevice
        {
            get { return new AssetProperty(this.GetType(), "BootDevice", this._bootDevice); }
        }

        [AssetProperty(Caption = "Build Number", Description = "Build number of an operating system.", Type = typeof(string))]
        public AssetProperty BuildNumber
        {
            get { return new AssetProperty(this.GetType(), "BuildNumber", this._buildNumber); }
        }

        [AssetProperty(Caption = "Build Type", Description = "Type of build used for an operating system.", Type = typeof(string))]
        public AssetProperty BuildType
        {
            get { return new AssetProperty(this.GetType(), "BuildType", this._buildType); }
        }

        [AssetProperty(Caption = "Service Pack", Description = "Latest service pack installed on a computer.", Type = typeof(string))]
        public AssetProperty CSDVersion
        {
            get { return new AssetProperty(this.GetType(), "CSDVersion", this._csdVersion); }
        }

        [AssetProperty(Caption = "Computer Name", Description = "Name of the scoping computer system.", Type = typeof(string))]
        public AssetProperty CSName
        {
            // GetType() returns the runtime type, so an instance of a class derived from this one
            // would report its own type rather than OperatingSystem.
            get { return new AssetProperty(this.GetType(), "CSName", this._csName); }
        }

        /// <summary>
        /// Values and ValueMap pair by position, so "True" pairs with "Yes" and "False" with "No".
        /// </summary>
        [AssetProperty(Caption = "Debug", Description = "Operating system is a checked (debug) build.", Type = typeof(bool), Values = new string[] {"True", "False"}, ValueMap = new string[] {"Yes", "No"})]
        public AssetProperty Debug
        {
            get { return new AssetProperty(this.GetType(), "Debug", this._debug); }
        }

        [AssetProperty(Caption = "Description", Description = "Description of the Windows operating system.", Type = typeof(string))]
        public AssetProperty Description
        {
            get { return new AssetProperty(this.GetType(), "Description", this._description); }
        }

        [AssetProperty(Caption = "Distributed", Description = "Indicates whether the operating system is distributed across several computer system nodes.", Type = typeof(bool), Values = new string[] {"True", "False"}, ValueMap = new string[] {"Yes", "No"})]
        public AssetProperty Distributed
        {
            get { return new AssetProperty(this.GetType(), "Distributed", this._distributed); }
        }

        /// <summary>
        /// NativeAndString appears only on the numeric and enumerated properties; the string, bool
        /// and DateTime properties carry no AssetPersistence attribute.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Encryption Level", Description = "Encryption level for secure transactions.", Type = typeof(uint), Values = new string[] {"40-bit", "128-bit", "n-bit"})]
        public AssetProperty EncryptionLevel
        {
            // The uint is boxed when passed, so the AssetProperty holds a copy, and a later change
            // to the field needs a fresh read to be seen.
            get { return new AssetProperty(this.GetType(), "EncryptionLevel", this._encryptionLevel); }
        }

        /// <summary>
        /// The byte has three names and no ValueMap. Unlike ProductType's explicit codes, only the
        /// list's order ties each name to a stored number.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Foreground Application Boost", Description = "Increase in priority given to the foreground application.", Type = typeof(byte), Values = new string[] {"None", "Minimum", "Maximum"})]
        public AssetProperty ForegroundApplicationBoost
        {
            get { return new AssetProperty(this.GetType(), "ForegroundApplicationBoost", this._foregroundApplicationBoost); }
        }

        /// <summary>
        /// Units marks the value as kilobytes; for instance 1048576 means 1 GB. Zero is both a
        /// possible reading and the unfilled default.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Free Physical Memory", Description = "Physical memory currently unused and available.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty FreePhysicalMemory
        {
            get { return new AssetProperty(this.GetType(), "FreePhysicalMemory", this._freePhysicalMemory); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Free Space In Paging Files", Description = "Amount of space that can be mapped into the operating system paging files without causing any other pages to be swapped out.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty FreeSpaceInPagingFiles
        {
            get { return new AssetProperty(this.GetType(), "FreeSpaceInPagingFiles", this._freeSpaceInPagingFiles); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Free Virtual Memory", Description = "Virtual memory currently unused and available.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty FreeVirtualMemory
        {
            // Nothing relates FreeVirtualMemory to TotalVirtualMemorySize or FreePhysicalMemory to
            // TotalVisibleMemorySize. Each getter reports its own field, so a free figure larger
            // than its total passes through unchanged.
            get { return new AssetProperty(this.GetType(), "FreeVirtualMemory", this._freeVirtualMemory); }
        }

        /// <summary>
        /// Only two names are listed for this uint, with no ValueMap, so a stored number beyond the
        /// second position has no listed name.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Large System Cache", Description = "Indicates whether memory usage is optimized for applications or for system performance.", Type = typeof(uint), Values = new string[] {"Optimize for Applications", "Optimize for System Performance"})]
        public AssetProperty LargeSystemCache
        {
            get { return new AssetProperty(this.GetType(), "LargeSystemCache", this._largeSystemCache); }
        }

        /// <summary>
        /// Reports DateTime.MinValue until the field is set, and unlike the numeric properties it
        /// carries no AssetPersistence attribute.
        /// </summary>
        [AssetProperty(Caption = "Last Boot Up Time", Description = "Date and time the operating system was last restarted.", Type = typeof(DateTime))]
        public AssetProperty LastBootUpTime
        {
            get { return new AssetProperty(this.GetType(), "LastBootUpTime", this._lastBootUpTime); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Max Number Of Processes", Description = "Maximum number of process contexts the operating system can support.", Type = typeof(uint))]
        public AssetProperty MaxNumberOfProcesses
        {
            // The count is passed as read, with no check that NumberOfProcesses stays below
            // MaxNumberOfProcesses.
            get { return new AssetProperty(this.GetType(), "MaxNumberOfProcesses", this._maxNumberOfProcesses); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Max Process Memory Size", Description = "Maximum memory that can be allocated to a process.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty MaxProcessMemorySize
        {
            // Kilobytes like the other memory sizes; for example 2097152 here means 2 GB.
            get { return new AssetProperty(this.GetType(), "MaxProcessMemorySize", this._maxProcessMemorySize); }
        }

        [AssetProperty(Caption = "Name", Description = "Operating system instance within a computer system.", Type = typeof(string))]
        public AssetProperty Name
        {
            get { return new AssetProperty(this.GetType(), "Name", this._name); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Number Of Licensed Users", Description = "Number of user licenses for the operating system.", Type = typeof(uint))]
        public AssetProperty NumberOfLicensedUsers
        {
            get { return new AssetProperty(this.GetType(), "NumberOfLicensedUsers", this._numberOfLicensedUsers); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Number Of Processes", Description = "Number of process contexts currently loaded or running on the operating system.", Type = typeof(uint))]
        public AssetProperty NumberOfProcesses
        {
            get { return new AssetProperty(this.GetType(), "NumberOfProcesses", this._numberOfProcesses); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Number Of Users", Description = "Number of user sessions for which the operating system is storing state information currently.", Type = typeof(uint))]
        public AssetProperty NumberOfUsers
        {
            get { return new AssetProperty(this.GetType(), "NumberOfUsers", this._numberOfUsers); }
        }

        /// <summary>
        /// Values and ValueMap hold 48 entries each, paired by position. "1033" is the twelfth
        /// Values entry and "English - United States" is the twelfth ValueMap entry, so a field of
        /// 1033 pairs with that name. Adding a code means adding its name at the same position in
        /// ValueMap.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Language", Description = "Language version of the operating system installed.", Type = typeof(uint), Values = new string[] {"1", "4", "9", "1025", "1026", "1027", "1028", "1029", "1030", "1031", "1032", "1033", "1034", "1035", "1036", "1037", "1038", "1039", "1040", "1041", "1042", "1043", "1044", "1045", "1046", "1048", "1049", "1050", "1051", "1053", "1054", "1055", "1057", "1058", "1060", "1061", "1062", "1063", "1066", "2052", "2057", "2058", "2070", "3076", "3081", "3082", "3084", "4105"}, ValueMap = new string[] {"Arabic", "Chinese (Simplified)", "English", "Arabic - Saudi Arabia", "Bulgarian", "Catalan", "Chinese (Traditional) - Taiwan", "Czech", "Danish", "German - Germany", "Greek", "English - United States", "Spanish - Traditional Sort", "Finnish", "French - France", "Hebrew", "Hungarian", "Icelandic", "Italian - Italy", "Japanese", "Korean", "Dutch - Netherlands", "Norwegian - Bokmal", "Polish", "Portuguese - Brazil", "Romanian", "Russian", "Croatian", "Slovak", "Swedish", "Thai", "Turkish", "Indonesian", "Ukrainian", "Slovenian", "Estonian", "Latvian", "Lithuanian", "Vietnamese", "Chinese (Simplified) - PRC", "English - United Kingdom", "Spanish - Mexico", "Portuguese - Portugal", "Chinese (Traditional) - Hong Kong SAR", "English - Australia", "Spanish - International Sort", "French - Canada", "English - Canada"})]
        public AssetProperty OSLanguage
        {
            get { return new AssetProperty(this.GetType(), "OSLanguage", this._osLanguage); }
        }

        /// <summary>
        /// A bit map, read by AssetProperty as a boxed int, so the field is an int.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Product Suite", Description = "Installed and licensed system product additions to the operating system.", Type = typeof(int), BitMap = new string[] {"Small Business Server", "Server 2008 Enterprise", "BackOffice", "Communication Server", "Terminal Services", "Small Business Server (Restricted)", "Windows Embedded", "Datacenter Edition", "Terminal Services (Single Session)", "Home Edition", "Web Server Edition"})]
        public AssetProperty OSProductSuite
        {
            // Eleven bit names are listed. If the nth name stands for bit n, only bits 0 to 10 of
            // the int carry a name; for example 18 sets bits 1 and 4, which would pair with
            // "Server 2008 Enterprise" and "Terminal Services".
            get { return new AssetProperty(this.GetType(), "OSProductSuite", this._osProductSuite); }
        }

        /// <summary>
        /// OSType has no ValueMap. If its names pair with stored numbers by position from zero, a
        /// stored 18 falls on the nineteenth entry, "WINNT".
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "OS Type", Description = "Type of operating system.", Type = typeof(ushort), Values = new string[] {"Unknown", "Other", "MACOS", "ATTUNIX", "DGUX", "DECNT", "Digital Unix", "OpenVMS", "HPUX", "AIX", "MVS", "OS400", "OS/2", "JavaVM", "MSDOS", "WIN3x", "WIN95", "WIN98", "WINNT", "WINCE", "NCR3000", "NetWare", "OSF", "DC/OS", "Reliant UNIX", "SCO UnixWare", "SCO OpenServer", "Sequent", "IRIX", "Solaris", "SunOS", "U6000", "ASERIES", "TandemNSK", "TandemNT", "BS2000", "LINUX", "Lynx", "XENIX", "VM/ESA", "Interactive UNIX", "BSDUNIX", "FreeBSD", "NetBSD", "GNU Hurd", "OS9", "MACH Kernel", "Inferno", "QNX", "EPOC", "IxWorks", "VxWorks", "MiNT", "BeOS", "HP MPE", "NextStep", "PalmPilot", "Rhapsody", "Windows 2000", "Dedicated", "OS/390", "VSE", "TPF"})]
        public AssetProperty OSType
        {
            get { return new AssetProperty(this.GetType(), "OSType", this._osType); }
        }

        /// <summary>
        /// The explicit codes here start at 1, not 0, so "2" pairs with "Domain Controller", and
        /// zero, the unfilled default, matches none of the three.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Product Type", Description = "Additional system information.", Type = typeof(uint), Values = new string[] {"1", "2", "3"}, ValueMap = new string[] {"Work Station", "Domain Controller", "Server"})]
        public AssetProperty ProductType
        {
            get { return new AssetProperty(this.GetType(), "ProductType", this._productType); }
        }

        [AssetProperty(Caption = "Registered User", Description = "Name of the registered user of the operating system.", Type = typeof(string))]
        public AssetProperty RegisteredUser
        {
            get { return new AssetProperty(this.GetType(), "RegisteredUser", this._registeredUser); }
        }

        [AssetProperty(Caption = "Serial Number", Description = "Operating system product serial identification number.", Type = typeof(string))]
        public AssetProperty SerialNumber
        {
            get { return new AssetProperty(this.GetType(), "SerialNumber", this._serialNumber); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Service Pack Major Version", Description = "Major version number of the service pack installed on the computer system.", Type = typeof(ushort))]
        public AssetProperty ServicePackMajorVersion
        {
            // The two halves are reported separately; a service pack 2.1 would read as 2 here and
            // 1 in ServicePackMinorVersion.
            get { return new AssetProperty(this.GetType(), "ServicePackMajorVersion", this._servicePackMajorVersion); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Service Pack Minor Version", Description = "Minor version number of the service pack installed on the computer system.", Type = typeof(ushort))]
        public AssetProperty ServicePackMinorVersion
        {
            get { return new AssetProperty(this.GetType(), "ServicePackMinorVersion", this._servicePackMinorVersion); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Size Stored In Paging Files", Description = "Total number of kilobytes that can be stored in the operating system paging files.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty SizeStoredInPagingFiles
        {
            get { return new AssetProperty(this.GetType(), "SizeStoredInPagingFiles", this._sizeStoredInPagingFiles); }
        }

        [AssetProperty(Caption = "Status", Description = "Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type = typeof(string))]
        public AssetProperty Status
        {
            // Status is free text as filled in; the statuses named in the description are not
            // checked against the value here.
            get { return new AssetProperty(this.GetType(), "Status", this._status); }
        }

        /// <summary>
        /// A bit map, read by AssetProperty as a boxed int, so the field is an int.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Suite Mask", Description = "Bit flags that identify the product suites available on the system.", Type = typeof(int), BitMap = new string[] {"Small Business", "Enterprise", "BackOffice", "Communications", "Terminal Services", "Small Business Restricted", "Embedded Edition", "Datacenter Edition", "Single User", "Home Edition", "Web Server Edition"})]
        public AssetProperty SuiteMask
        {
            // The eleven SuiteMask names follow the same order as OSProductSuite's with shorter
            // wording, such as "Single User" in the place of "Terminal Services (Single Session)",
            // so the two lists line up bit for bit.
            get { return new AssetProperty(this.GetType(), "SuiteMask", this._suiteMask); }
        }

        [AssetProperty(Caption = "System Device", Description = "Physical disk partition on which the operating system is installed.", Type = typeof(string))]
        public AssetProperty SystemDevice
        {
            get { return new AssetProperty(this.GetType(), "SystemDevice", this._systemDevice); }
        }

        [AssetProperty(Caption = "System Directory", Description = "System directory of the operating system.", Type = typeof(string))]
        public AssetProperty SystemDirectory
        {
            get { return new AssetProperty(this.GetType(), "SystemDirectory", this._systemDirectory); }
        }

        [AssetProperty(Caption = "System Drive", Description = "Letter of the disk drive on which the operating system resides.", Type = typeof(string))]
        public AssetProperty SystemDrive
        {
            // SystemDrive, SystemDirectory and WindowsDirectory are separate strings, and nothing
            // here checks that the directories lie on that drive.
            get { return new AssetProperty(this.GetType(), "SystemDrive", this._systemDrive); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Total Swap Space Size", Description = "Total swap space.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty TotalSwapSpaceSize
        {
            // Reported in kilobytes like the other sizes; zero is both the initial value and a
            // possible real reading.
            get { return new AssetProperty(this.GetType(), "TotalSwapSpaceSize", this._totalSwapSpaceSize); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Total Virtual Memory Size", Description = "Size of virtual memory.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty TotalVirtualMemorySize
        {
            get { return new AssetProperty(this.GetType(), "TotalVirtualMemorySize", this._totalVirtualMemorySize); }
        }

        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Total Visible Memory Size", Description = "Total amount of physical memory available to the operating system.", Type = typeof(ulong), Units = AssetPropertyUnitType.KBytes)]
        public AssetProperty TotalVisibleMemorySize
        {
            // Going by the attribute descriptions, this is the physical total that
            // FreePhysicalMemory is drawn from, both in kilobytes, so for example 8388608 -
            // 2097152 = 6291456 KB is in use.
            get { return new AssetProperty(this.GetType(), "TotalVisibleMemorySize", this._totalVisibleMemorySize); }
        }

        [AssetProperty(Caption = "Version", Description = "Version number of the operating system.", Type = typeof(string))]
        public AssetProperty Version
        {
            // Version stays a string and is not parsed here, so comparing versions needs parsing
            // by the caller.
            get { return new AssetProperty(this.GetType(), "Version", this._version); }
        }

        [AssetProperty(Caption = "Windows Directory", Description = "Windows directory of the operating system.", Type = typeof(string))]
        public AssetProperty WindowsDirectory
        {
            // Adding another property means adding an internal field, an attributed getter like
            // this one and a matching name literal.
            get { return new AssetProperty(this.GetType(), "WindowsDirectory", this._windowsDirectory); }
        }

        #endregion
    }
}
