/*
 * Holds asset management settings as read-only properties over internal fields, chiefly the
 * inventory scan limits and the import options. Enabled is the one computed property: it is true
 * when the stored flag is set or when SysConfig.License reports the AssetManagement license type,
 * so that license turns the feature on regardless of the flag. String fields start as empty
 * strings rather than null.
 */
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
    /// <summary>
    /// Summary description for AssetConfig.
    /// </summary>
    public class AssetConfig
    {
        internal bool enabled;

        #region Configurable Members

        public bool Enabled
        {
            // The flag is checked first, so SysConfig.License is consulted only when the flag is
            // false; a false flag under any other license type yields false.
            get { return this.enabled || SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.AssetManagement; }
        }

        public int InventoryScanMaxHistory
        {
          get { return this.inventoryScanMaxHistory; }
        }

        /// <summary>
        /// Starts at 15 until assigned.
        /// </summary>
        internal int inventoryScanMaxHistory = 15;

        public int InventoryScanLogDaysToAutoPurge
        {
            get { return this.inventoryScanLogDaysToAutoPurge; }
        }

        /// <summary>
        /// Reads 0 until assigned.
        /// </summary>
        internal int inventoryScanLogDaysToAutoPurge;

        public string ImportConnectionString
        {
            get { return this.importConnectionString; }
        }

        /// <summary>
        /// The import strings default to empty rather than null, so a length or equality check
        /// works without a null test.
        /// </summary>
        internal string importConnectionString = "";

        public string ImportQuery
        {
            get { return this.importQuery; }
        }

        internal string importQuery = "";

        public int ImportDuplicates
        {
            get { return this.importDuplicates; }
        }

        /// <summary>
        /// Reads 0 until assigned; it is returned as a plain int with no interpretation here.
        /// </summary>
        internal int importDuplicates;

        public string ImportNameColumn
        {
            get { return this.importNameColumn; }
        }

        internal string importNameColumn = "";

        public bool ImportMapType
        {
            get { return this.importMapType; }
        }

        internal bool importMapType;

        public string ImportTypeColumn
        {
            get { return this.importTypeColumn; }
        }

        internal string importTypeColumn = "";

        public int ImportDefaultType
        {
            get { return this.importDefaultType; }
        }

        /// <summary>
        /// Starts at -1 rather than 0, unlike the other int import settings.
        /// </summary>
        internal int importDefaultType = -1;

        public bool ImportMapOwner
        {
            get { return this.importMapOwner; }
        }

        internal bool importMapOwner;

        public string ImportFirstNameColumn
        {
            get { return this.importFirstNameColumn; }
        }

        internal string importFirstNameColumn = "";

        public string ImportLastNameColumn
        {
            get { return this.importLastNameColumn; }
        }

        internal string importLastNameColumn = "";

        public string ImportEmailColumn
        {
            get { return this.importEmailColumn; }
        }

        internal string importEmailColumn = "";

        public bool ImportCreateOwner
        {
            get { return this.importCreateOwner; }
        }

        internal bool importCreateOwner;

        public int ImportDefaultOwner
        {
            get { return this.importDefaultOwner; }
        }

        /// <summary>
        /// Reads 0 until assigned.
        /// </summary>
        internal int importDefaultOwner;

        public string ImportMappedColumns
        {
            get { return this.importMappedColumns; }
        }

        internal string importMappedColumns = "";

        public bool ImportEnabled
        {
            get { return this.importEnabled; }
        }

        internal bool importEnabled;

        public int ImportSynchronizationFields
        {
            get { return this.importSynchronizationFields; }
        }

        /// <summary>
        /// Stored and returned as a plain int; this class does not decode it.
        /// </summary>
        internal int importSynchronizationFields;

        #endregion
    }
}
