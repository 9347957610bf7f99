/*
 * A flat holder for the settings one scan needs: name, schedule, notification addresses, WMI and
 * AD credentials, host lists in several forms, SNMP community string, a scan-set GUID and the
 * asset types. It performs no checks and no I/O; values are only stored and read back. String
 * fields start as empty strings, so their getters never return null unless null is assigned.
 */
using System;
using Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Framework.Scanners {
    /// <summary>
    /// This is the InventoryScanDef class.  It holds all of the settings
    /// that a scan set will need to execute a scan.
    /// </summary>
    public class InventoryScanDef {
        protected string name = String.Empty;
        protected Boolean isEnabled;
        /// <summary>
        /// MinValue here and for lastRun below is the not-set value, the same convention ScanSet
        /// uses for its last run.
        /// </summary>
        protected DateTime scheduledStartTime = DateTime.MinValue;
        protected int scheduledDuration;
        protected string emailAddressesToNotify = String.Empty;
        protected bool scheduleOnWeekends;
        protected string wMIUserName = String.Empty;
        protected string wMIPassword = String.Empty;
        protected DateTime lastRun = DateTime.MinValue;
        protected bool wMIImpersonate;
        protected bool enableAutoAssetCreate;
        protected bool populateAssetSerialNumber;
        protected bool aDScanUsingQuery;
        protected bool aDImpersonate;
        protected bool overrideSchedule;
        /// <summary>
        /// Stays Guid.Empty until a scan set's identifier is assigned.
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;
        /// <summary>
        /// Set only through the constructor; Identifier exposes it as text.
        /// </summary>
        protected int id;
        protected string iPAdressesIncluded = String.Empty;
        protected string iPAdressesExcluded = String.Empty;
        protected string iPHosts = String.Empty;
        protected string aDPath = String.Empty;
        protected string aDQuery = String.Empty;
        protected string aDUserName = String.Empty;
        protected string aDPassword = String.Empty;
        protected string dNSHosts = String.Empty;
        /// <summary>
        /// Unlike the string fields, the host array has no initial value and stays null until Hosts
        /// is set.
        /// </summary>
        protected string[] hosts;
        protected Asset asset;
        protected string snmpCommunityString = String.Empty;
        protected AssetType assetTypes;
        /// <summary>
        /// Constructor for InventoryScanDef that accepts an id of a scan definition
        /// </summary>
        /// <param name="inventoryScanDefinitionIdentifier">An id of a scan definition is assigned to the inventory scan definitions identifier</param>
        public InventoryScanDef(int inventoryScanDefinitionIdentifier) {
            // Only the id is set here; every other field keeps its initializer.
            this.id = inventoryScanDefinitionIdentifier;
        }
        /// <summary>
        /// Represents the name of the scan definition
        /// </summary>
        public string Name {
            get {return this.name;}
            set {this.name = value;}
        }
        /// <summary>
        /// Used for SNMP scanning
        /// </summary>
        public string SnmpCommunityString {
            get {return this.snmpCommunityString;}
            set {this.snmpCommunityString = value;}
        }
        /// <summary>
        /// Gets and sets the identification of the scanset that this scan definition is a part of.
        /// This is used to prevent multiple scans of the same host within a scanset.
        /// </summary>
        public Guid Guid {
            get { return guid; }
            set { guid = value; }
        }
        /// <summary>
        /// Represents the identifier of the scan definition within the scan sets
        /// </summary>
        public string Identifier {
            // Formats the integer id with the current culture, so 42 becomes "42". There is no
            // setter, so the id cannot change after construction.
            get {return this.id.ToString();}
        }
        /// <summary>
        /// The array of IP addresses or host names that are to be
        /// scanned by this inventory scan definition.
        /// </summary>
        public string[] Hosts {
            get {return this.hosts;}
            // The array reference is stored as given, so later changes the caller makes to it show
            // up here.
            set {this.hosts = value;}
        }
        /// <summary>
        /// Overrides the schedule at all times
        /// </summary>
        public bool OverrideSchedule {
            get {return this.overrideSchedule;}
            set {this.overrideSchedule = value;}
        }
        /// <summary>
        /// Gets and sets the last run time
        /// </summary>
        public DateTime LastRun {
            get {return this.lastRun;}
            set {this.lastRun = value;}
        }
        /// <summary>
        /// Gets or sets the username used as credentials to process a WMI-based scan.
        /// </summary>
        public string Username {
            // Backed by the WMI username field, so this is the WMI credential, not the AD one.
            get {return this.wMIUserName;}
            set {this.wMIUserName = value;}
        }

        /// <summary>
        /// Gets or sets the password used as credentials to process a scan.
        /// </summary>
        public string Password {
            get {return this.wMIPassword;}
            set {this.wMIPassword = value;}
        }
        /// <summary>
        /// Gets and sets a string of the email addresses of those who
        /// should be notified when the scan set has been completed.
        /// </summary>
        public string WhoToNotifyOnScanCompletion {
            // Stored as one string, unlike the string array ScanSet uses for the same setting.
            get {return this.emailAddressesToNotify;}
            set {this.emailAddressesToNotify = value;}
        }

        /// <summary>
        /// Gets and sets the type association to a scan for information
        /// the scan needs to operate correctly.
        /// </summary>
        public AssetType AssetTypes {
            get {return this.assetTypes;}
            set {this.assetTypes = value;}
        }
    }
}
