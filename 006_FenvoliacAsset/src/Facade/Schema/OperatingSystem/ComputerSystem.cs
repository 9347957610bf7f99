/*
 * Holds one computer's system settings in internal fields and exposes each one read-only as an
 * AssetProperty built on demand, labelled with the runtime type and the property's name. Code in
 * the same assembly fills the fields, since there are no setters. Attributes on the class and on
 * each property add captions, descriptions, declared types, units, value-to-label maps and, on
 * some properties, a persistence mode. Every getter follows the same pattern, so reading a
 * property never changes state and returns a new wrapper each time.
 */
using System;
using System.ComponentModel;
using System.Drawing ;

namespace Fenvolia.cAsset.Facade.Schema.OperatingSystem
{
    /// <summary>
    /// The class attribute gives the caption for the whole record, and Serializable lets standard
    /// .NET serialization store the instance; that works on the fields, so the private vars region
    /// is what a serialized instance carries.
    /// </summary>
    [AssetClass(Caption = "Computer System", Description = "")]
    [Serializable]
    public class ComputerSystem
    {
        #region private vars

        /// <summary>
        /// The fields are internal and nothing in this class assigns them, so every value comes
        /// from other code in the same assembly; until then bool and numeric fields read as false
        /// or zero.
        /// </summary>
        internal bool _bootROMSupported;
        /// <summary>
        /// String fields start as string.Empty, so their properties wrap an empty string rather
        /// than null when no value was assigned.
        /// </summary>
        internal string _bootupState = string.Empty;
        internal short _currentTimeZone;
        internal bool _daylightInEffect;
        internal string _description = string.Empty;
        internal string _domain = string.Empty;
        internal ushort _domainRole;
        internal bool _enableDaylightSavingsTime;
        internal bool _infraredSupported;
        internal string _manufacturer = string.Empty;
        internal string _model = string.Empty;
        internal string _name = string.Empty;
        internal bool _networkServerModeEnabled;
        /// <summary>
        /// Numeric fields use the unsigned or short widths named in each property's Type argument,
        /// so a value must fit that width before it is assigned here.
        /// </summary>
        internal uint _numberOfProcessors;
        /// <summary>
        /// Unlike the strings, this byte array and the string arrays below have no initializer, so
        /// they stay null and their properties wrap null until other code assigns them.
        /// </summary>
        internal byte[] _oemLogoBitmap;
        internal string[] _oemStringArray;
        internal bool _partOfDomain;
        internal string _primaryOwnerName = string.Empty;
        internal string[] _roles;
        internal string _status = string.Empty;
        internal string[] _supportContactDescription;
        internal ushort _systemStartupDelay;
        internal string[] _systemStartupOptions;
        internal byte _systemStartupSetting;
        internal string _systemType = string.Empty;
        internal ushort _thermalState;
        /// <summary>
        /// A ulong count in bytes, matching the Bytes unit on TotalPhysicalMemory; for example, 8
        /// GiB is stored as 8589934592.
        /// </summary>
        internal ulong _totalPhysicalMemory;
        internal string _userName = string.Empty;
        internal ushort _wakeUpType;
        internal string _workgroup = string.Empty;

        #endregion

        /// <summary>
        /// The empty constructor leaves every field at its initializer or default, so a new
        /// instance reports empty strings, false, zero and null arrays.
        /// </summary>
        public ComputerSystem()
        {
        }

        #region public properties

        /// <summary>
        /// Values and ValueMap pair up by position, so "True" is shown as "Yes" and "False" as
        /// "No"; both arrays must keep the same length and order.
        /// </summary>
        [AssetProperty(Caption = "Boot ROM Supported", Description = "Indicates whether or not a boot ROM is supported.", 
         Values = new string[] { "True", "False" }, ValueMap = new string[] { "Yes", "No" }, Type = typeof(bool))]
        public AssetProperty BootROMSupported
        {
            // GetType() returns the runtime type, so a subclass instance would pass its own type
            // here, not ComputerSystem. The name is a string literal, so renaming the property
            // does not change it.
            get { return new AssetProperty(this.GetType(), "BootROMSupported", this._bootROMSupported); }
        }

        [AssetProperty(Caption = "Bootup State", Description = "System is started. Fail-safe boot bypasses the user startup files—also called SafeBoot.", Type = typeof(string))]
        public AssetProperty BootupState
        {
            get { return new AssetProperty(this.GetType(), "BootupState", this._bootupState); }
        }

        /// <summary>
        /// Units marks the short value as minutes from UTC; for example, a stored -300 means five
        /// hours behind UTC.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Time Zone", Description = "Amount of time the unitary computer system is offset from Universal Time Coordinate (UTC).", Type = typeof(short), Units = AssetPropertyUnitType.UTCMinutes)]
        public AssetProperty CurrentTimeZone
        {
            // The short field is passed as it is, so a negative offset reaches the AssetProperty
            // with its sign.
            get { return new AssetProperty(this.GetType(), "CurrentTimeZone", this._currentTimeZone); }
        }

        [AssetProperty(Caption = "Daylight Savings Enabled", Description = "Daylight savings mode is ON.", 
         Values = new string[] { "True","False" }, ValueMap = new string[] { "Yes", "No" }, Type = typeof(bool))]
        public AssetProperty DaylightInEffect
        {
            get { return new AssetProperty(this.GetType(), "DaylightInEffect", this._daylightInEffect); }
        }

        [AssetProperty(Caption = "Description", Description = "Description of the Computer System.", Type = typeof(string))]
        public AssetProperty Description
        {
            get { return new AssetProperty(this.GetType(), "Description", this._description); }
        }

        [AssetProperty(Caption = "Domain", Description = "Name of the domain to which a computer belongs.  Note  If the computer is not part of a domain, then the name of the workgroup will be returned.", Type = typeof(string))]
        public AssetProperty Domain
        {
            get { return new AssetProperty(this.GetType(), "Domain", this._domain); }
        }

        /// <summary>
        /// Values run from "0" to "5" and ValueMap labels them by position, so a stored _domainRole
        /// of 3 lines up with "Member Server" and 5 with "Primary Domain Controller".
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Domain Role", Description = "Role of a computer in an assigned domain workgroup. A domain workgroup is a collection of computers on the same network. For example, a DomainRole property may show that a computer is a member workstation.", Values = new string[] { "0", "1", "2", "3", "4", "5" }, ValueMap = new string[] { "Standalone Workstation", "Member Workstation", "Standalone Server", "Member Server", "Backup Domain Controller", "Primary Domain Controller" }, Type = typeof(ushort))]
        public AssetProperty DomainRole
        {
            // The ushort is wrapped unchanged, so a number outside 0 to 5 is passed on even though
            // ValueMap has no label for it.
            get { return new AssetProperty(this.GetType(), "DomainRole", this._domainRole); }
        }

        /// <summary>
        /// Unlike the other bool properties, this one gives no Values and ValueMap pair, so its
        /// attribute carries no Yes/No labels.
        /// </summary>
        [AssetProperty(Caption = "Daylight Savings Enabled", Description = "Windows XP, Windows Server 2003:  Enables daylight savings time (DST) on a machine. Yes indicates that the system time changes to an hour ahead or behind when DST starts or ends. No indicates that the system time does not change to an hour ahead or behind when DST starts or ends. No value indicates that the DST status is unknown on a system.", Type = typeof(bool))]
        public AssetProperty EnableDaylightSavingsTime
        {
            get { return new AssetProperty(this.GetType(), "EnableDaylightSavingsTime", this._enableDaylightSavingsTime); }
        }

        [AssetProperty(Caption = "Infrared Supported", Description = "Infrared (IR) port exists on a computer system.", Values = new string[] { "True", "False" }, ValueMap = new string[] { "Yes", "No" }, Type = typeof(bool))]
        public AssetProperty InfraredSupported
        {
            get { return new AssetProperty(this.GetType(), "InfraredSupported", this._infraredSupported); }
        }

        [AssetProperty(Caption = "Manufacturer", Description = "Name of a computer manufacturer.", Type = typeof(string))]
        public AssetProperty Manufacturer
        {
            get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
        }

        [AssetProperty(Caption = "Model", Description = "Product name that a manufacturer gives to a computer.", Type = typeof(string))]
        public AssetProperty Model
        {
            get { return new AssetProperty(this.GetType(), "Model", this._model); }
        }

        [AssetProperty(Caption = "Name", Description = "Name of the computer system.", Type = typeof(string))]
        public AssetProperty Name
        {
            get { return new AssetProperty(this.GetType(), "Name", this._name); }
        }

        [AssetProperty(Caption = "Network Server Mode Enabled", Description = "Network Server Mode is enabled.", Values = new string[] { "True","False" }, ValueMap = new string[] { "Yes", "No" }, Type = typeof(bool))]
        public AssetProperty NetworkServerModeEnabled
        {
            get { return new AssetProperty(this.GetType(), "NetworkServerModeEnabled", this._networkServerModeEnabled); }
        }

        [AssetProperty(Caption = "Processors", Description = "Number of processors currently available on a system. This is the number of enabled processors for a system, which does not include the disabled processors. To determine the total number of processors view can use Processor class.", Type = typeof(uint))]
        public AssetProperty NumberOfProcessors
        {
            get { return new AssetProperty(this.GetType(), "NumberOfProcessors", this._numberOfProcessors); }
        }

        /// <summary>
        /// This is the only property marked PersistAsType.None; the rest either carry
        /// NativeAndString or have no AssetPersistence attribute.
        /// </summary>
        [AssetPersistence(PersistAsType.None)]
        [AssetProperty(Caption = "OEM Logo", Description = "Bitmap image provided by OEM manufacturer.", Type = typeof(byte[]))]
        public AssetProperty OEMLogoBitmap
        {
            // The byte array is handed over by reference, so anything that changes the array
            // through the returned AssetProperty also changes this instance's field.
            get { return new AssetProperty(this.GetType(), "OEMLogoBitmap", this._oemLogoBitmap); }
        }

        [AssetProperty(Caption = "OEM Strings", Description = "List of free form strings that an OEM defines. For example, an OEM defines the part numbers for system reference documents, manufacturer contact information, and so on.", Type = typeof(string[]))]
        public AssetProperty OEMStringArray
        {
            // Like the other string array properties, this passes the field itself, which is null
            // until assigned, so a consumer must allow for a null array as well as an empty one.
            get { return new AssetProperty(this.GetType(), "OEMStringArray", this._oemStringArray); }
        }

        [AssetProperty(Caption = "Domain/Workgroup Member", Description = "Windows XP, Windows Server 2003:  If true, the computer is part of a domain or workgroup. If the value is NULL, the computer is not a part of a domain or workgroup, or the status is unknown.", Values = new string[] { "True","False" }, ValueMap = new string[] { "Yes", "No" }, Type = typeof(bool))]
        public AssetProperty PartOfDomain
        {
            get { return new AssetProperty(this.GetType(), "PartOfDomain", this._partOfDomain); }
        }

        [AssetProperty(Caption = "Owner Name", Description = "Name of the primary system owner. ", Type = typeof(string))]
        public AssetProperty PrimaryOwnerName
        {
            get { return new AssetProperty(this.GetType(), "PrimaryOwnerName", this._primaryOwnerName); }
        }

        [AssetProperty(Caption = "Roles", Description = "List that specifies the roles of a system in the information technology environment.", Type = typeof(string[]))]
        public AssetProperty Roles
        {
            get { return new AssetProperty(this.GetType(), "Roles", this._roles); }
        }

        [AssetProperty(Caption = "Status", Description = "Current status of the computer system. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail, which is an element such as a SMART-enabled hard drive that may be functioning properly, but predicts a failure in the near future. Non-operational statuses include: Error, Starting, Stopping, and Service, which can apply during mirror resilvering of a disk, reloading a user permissions list, or other administrative work. Not all status work is online, but the managed element is not OK or in one of the other states.", Type = typeof(string))]
        public AssetProperty Status
        {
            get { return new AssetProperty(this.GetType(), "Status", this._status); }
        }

        [AssetProperty(Caption = "Support Information", Description = "List of the support contact information for the Windows operating system.", Type = typeof(string[]))]
        public AssetProperty SupportContactDescription
        {
            get { return new AssetProperty(this.GetType(), "SupportContactDescription", this._supportContactDescription); }
        }

        /// <summary>
        /// Units states that the ushort counts seconds, so the largest value the field can hold is
        /// 65535 seconds.
        /// </summary>
        [AssetProperty(Caption = "Startup Delay", Description = "Time to delay before starting the Windows operating system—in seconds.", Units = AssetPropertyUnitType.Seconds, 
         Type=typeof(ushort))]
        [AssetPersistence(PersistAsType.NativeAndString)]
        public AssetProperty SystemStartupDelay
        {
            get { return new AssetProperty(this.GetType(), "SystemStartupDelay", this._systemStartupDelay); }
        }

        [AssetProperty(Caption = "Startup Options", Description = "List of the options for starting up the Windows operating system.", Type = typeof(string[]))]
        public AssetProperty SystemStartupOptions
        {
            get { return new AssetProperty(this.GetType(), "SystemStartupOptions", this._systemStartupOptions); }
        }

        /// <summary>
        /// The Type is byte, so the profile index stored in _systemStartupSetting can only range
        /// from 0 to 255.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Active Startup Profile", Description = "Index of the default start up profile. This value is calculated so that it usually returns 0 (zero), because at write-time the profile string is physically moved to the top of the list, which is how Windows NT determines the default value.", Type = typeof(byte))]
        public AssetProperty SystemStartupSetting
        {
            get { return new AssetProperty(this.GetType(), "SystemStartupSetting", this._systemStartupSetting); }
        }

        [AssetProperty(Caption = "System Type", Description = "Type of system this computer is running.", Type = typeof(string))]
        public AssetProperty SystemType
        {
            get { return new AssetProperty(this.GetType(), "SystemType", this._systemType); }
        }

        /// <summary>
        /// The codes here start at "1", not "0", so a zero _thermalState, which is what a new
        /// instance holds, has no label in ValueMap.
        /// </summary>
        [AssetPersistence(PersistAsType.NativeAndString)]
        [AssetProperty(Caption = "Thermal State", Description = "Thermal state of the system when last booted.",
            Values = new string[] { "1", "2", "3", "4", "5", "6" }, ValueMap = new string[] { "Other", "Unknown", "Safe", "Warning", 
            "Critical", "Non-recoverable" }, Type = typeof(ushort))]
        public AssetProperty ThermalState
        {
            get { return new AssetProperty(this.GetType(), "ThermalState", this._thermalState); }
        }

        /// <summary>
        /// NativeAndString is given for this ulong as for the other numeric properties in this
        /// class.
        /// </summary>
        [AssetProperty(Caption = "Total Physical Memory", Description = "Total size of physical memory.", Units = AssetPropertyUnitType.Bytes, Type = typeof(ulong))]
        [AssetPersistence(PersistAsType.NativeAndString)]
        public AssetProperty TotalPhysicalMemory
        {
            get { return new AssetProperty(this.GetType(), "TotalPhysicalMemory", this._totalPhysicalMemory); }
        }

        [AssetProperty(Caption = "User Name", Description = "Name of a user that is logged on currently. This property must have a value. In a terminal services session, UserName returns the name of the user that is logged on to the console—not the user logged on during the terminal service session.", Type = typeof(string))]
        public AssetProperty UserName
        {
            get { return new AssetProperty(this.GetType(), "UserName", this._userName); }
        }

        /// <summary>
        /// Nine codes from "0" to "8" pair by position with nine labels, so a stored _wakeUpType of
        /// 6 lines up with "Power Switch" and 8 with "AC Power Restored"; the two arrays must grow
        /// together.
        /// </summary>
        [AssetProperty(Caption = "Wake Up Event", Description = "Event that causes the system to power up.", Values = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8" }, 
         ValueMap = new string[] { "Reserved", "Other", "Unknown", "APM Timer", "Modem Ring", "LAN Remote", "Power Switch", 
        "PCI PME#", "AC Power Restored" }, Type = typeof(ushort))]
        [AssetPersistence(PersistAsType.NativeAndString)]
        public AssetProperty WakeUpType
        {
            get { return new AssetProperty(this.GetType(), "WakeUpType", this._wakeUpType); }
        }

        [AssetProperty(Caption = "Workgroup", Description = "Windows Server 2003 and Windows XP:  Name of the workgroup for this computer. If the value of the PartOfDomain property is false, then the name of the workgroup is returned.", Type = typeof(string))]
        public AssetProperty Workgroup
        {
            // The last getter follows the same pattern as all the others, and no code here relates
            // _workgroup to _partOfDomain or _domain, so whoever fills the fields must keep them
            // consistent.
            get { return new AssetProperty(this.GetType(), "Workgroup", this._workgroup); }
        }


        #endregion

    }

}
