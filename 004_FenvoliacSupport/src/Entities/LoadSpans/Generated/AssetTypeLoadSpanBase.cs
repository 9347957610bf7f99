/*
 * Asset type load spans keep 22 per-field flag objects here, which say which asset type fields to
 * load and track each field's state. Each flag object is created on first read with this span as
 * its owner, so any read can allocate one, including reads made by LoadProperties, IsBaseDirty or
 * the copy constructor. The copy constructor copies only Load flags. Merge ORs the Load flags and
 * passes states on. LoadProperties and IsBaseDirty report whether any flag is set or dirty, and
 * LoadAllProperties turns every flag on.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class AssetTypeLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Each backing field stays null until its getter runs, and nothing in this class sets one
        /// back to null.
        /// </summary>
        private LoadSpanProperty type;
        private LoadSpanProperty isPcAsset;
        private LoadSpanProperty scanID;
        private LoadSpanProperty scanPassword;
        private LoadSpanProperty snmpCommunityString;
        private LoadSpanProperty optionalFields;
        private LoadSpanProperty customFieldCollectionID;
        private LoadSpanProperty warrantyOtherEmail;
        private LoadSpanProperty maintenanceOtherEmail;
        private LoadSpanProperty defaultWarrantyInterval;
        private LoadSpanProperty defaultMaintenanceInterval;
        private LoadSpanProperty warrantyExpirationDays;
        private LoadSpanProperty maintenanceExpirationDays;
        private LoadSpanProperty trackWarranty;
        private LoadSpanProperty trackMaintenance;
        private LoadSpanProperty pendingDeletion;
        private LoadSpanProperty isInventoryType;
        private LoadSpanProperty lowUnitOtherEmail;
        private LoadSpanProperty lowUnitThreshold;
        private LoadSpanProperty maintenanceWhoToNotify;
        private LoadSpanProperty warrantyWhoToNotify;
        private LoadSpanProperty lowUnitWhoToNotify;


        /// <summary>
        /// The copy constructor chains to this(false, null), so the copy starts with no
        /// instantiating span and without load-all. It then copies the span's own Load and each
        /// field's Load from the source. Field states are not copied, and reading each source
        /// property creates any holder the source had not yet made.
        /// </summary>
        protected AssetTypeLoadSpanBase(AssetTypeLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            // Example: a source with only Type and ScanID loaded gives a copy in which those two
            // flags are true and the other 20 are false.
            this.Type.Load = loadSpan.Type.Load;
            this.IsPcAsset.Load = loadSpan.IsPcAsset.Load;
            this.ScanID.Load = loadSpan.ScanID.Load;
            this.ScanPassword.Load = loadSpan.ScanPassword.Load;
            this.SnmpCommunityString.Load = loadSpan.SnmpCommunityString.Load;
            this.OptionalFields.Load = loadSpan.OptionalFields.Load;
            this.CustomFieldCollectionID.Load = loadSpan.CustomFieldCollectionID.Load;
            this.WarrantyOtherEmail.Load = loadSpan.WarrantyOtherEmail.Load;
            this.MaintenanceOtherEmail.Load = loadSpan.MaintenanceOtherEmail.Load;
            this.DefaultWarrantyInterval.Load = loadSpan.DefaultWarrantyInterval.Load;
            this.DefaultMaintenanceInterval.Load = loadSpan.DefaultMaintenanceInterval.Load;
            this.WarrantyExpirationDays.Load = loadSpan.WarrantyExpirationDays.Load;
            this.MaintenanceExpirationDays.Load = loadSpan.MaintenanceExpirationDays.Load;
            this.TrackWarranty.Load = loadSpan.TrackWarranty.Load;
            this.TrackMaintenance.Load = loadSpan.TrackMaintenance.Load;
            this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
            this.IsInventoryType.Load = loadSpan.IsInventoryType.Load;
            this.LowUnitOtherEmail.Load = loadSpan.LowUnitOtherEmail.Load;
            this.LowUnitThreshold.Load = loadSpan.LowUnitThreshold.Load;
            this.MaintenanceWhoToNotify.Load = loadSpan.MaintenanceWhoToNotify.Load;
            this.WarrantyWhoToNotify.Load = loadSpan.WarrantyWhoToNotify.Load;
            this.LowUnitWhoToNotify.Load = loadSpan.LowUnitWhoToNotify.Load;
        }


        /// <summary>
        /// Both arguments go unchanged to LoadSpanBase; AssetTypeLoadSpan's public constructors
        /// reach this with a null instantiating span.
        /// </summary>
        protected AssetTypeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Every getter below follows one pattern. On first read it creates the LoadSpanProperty
        /// with this span as owner, and afterwards it returns the same instance, so a flag set
        /// through one read is seen by later reads. Type is first in LoadProperties, so a true
        /// Type.Load ends that check before any other holder is touched.
        /// </summary>
        public LoadSpanProperty Type
        {
            get
            {
                if (this.type == null) this.type = new LoadSpanProperty(this);
                return this.type;
            }
        }

        /// <summary>
        /// IsPcAsset is second in LoadProperties, so that check reads it only when Type.Load is
        /// false.
        /// </summary>
        public LoadSpanProperty IsPcAsset
        {
            get
            {
                if (this.isPcAsset == null) this.isPcAsset = new LoadSpanProperty(this);
                return this.isPcAsset;
            }
        }

        public LoadSpanProperty ScanID
        {
            get
            {
                if (this.scanID == null) this.scanID = new LoadSpanProperty(this);
                return this.scanID;
            }
        }

        /// <summary>
        /// This span holds only the flag object for the field, never the field's value itself.
        /// </summary>
        public LoadSpanProperty ScanPassword
        {
            get
            {
                if (this.scanPassword == null) this.scanPassword = new LoadSpanProperty(this);
                return this.scanPassword;
            }
        }

        public LoadSpanProperty SnmpCommunityString
        {
            get
            {
                if (this.snmpCommunityString == null) this.snmpCommunityString = new LoadSpanProperty(this);
                return this.snmpCommunityString;
            }
        }

        /// <summary>
        /// The holder is created even when a caller only reads Load, so checking a flag on a fresh
        /// span allocates it.
        /// </summary>
        public LoadSpanProperty OptionalFields
        {
            get
            {
                if (this.optionalFields == null) this.optionalFields = new LoadSpanProperty(this);
                return this.optionalFields;
            }
        }

        public LoadSpanProperty CustomFieldCollectionID
        {
            get
            {
                if (this.customFieldCollectionID == null) this.customFieldCollectionID = new LoadSpanProperty(this);
                return this.customFieldCollectionID;
            }
        }

        /// <summary>
        /// WarrantyOtherEmail, MaintenanceOtherEmail and LowUnitOtherEmail are separate flags;
        /// loading one leaves the other two unchanged.
        /// </summary>
        public LoadSpanProperty WarrantyOtherEmail
        {
            get
            {
                if (this.warrantyOtherEmail == null) this.warrantyOtherEmail = new LoadSpanProperty(this);
                return this.warrantyOtherEmail;
            }
        }

        public LoadSpanProperty MaintenanceOtherEmail
        {
            get
            {
                if (this.maintenanceOtherEmail == null) this.maintenanceOtherEmail = new LoadSpanProperty(this);
                return this.maintenanceOtherEmail;
            }
        }

        /// <summary>
        /// The two default interval flags are independent of each other and of the rest. Setting
        /// one never changes another, and Merge treats each one on its own.
        /// </summary>
        public LoadSpanProperty DefaultWarrantyInterval
        {
            get
            {
                if (this.defaultWarrantyInterval == null) this.defaultWarrantyInterval = new LoadSpanProperty(this);
                return this.defaultWarrantyInterval;
            }
        }

        public LoadSpanProperty DefaultMaintenanceInterval
        {
            get
            {
                if (this.defaultMaintenanceInterval == null) this.defaultMaintenanceInterval = new LoadSpanProperty(this);
                return this.defaultMaintenanceInterval;
            }
        }

        public LoadSpanProperty WarrantyExpirationDays
        {
            get
            {
                if (this.warrantyExpirationDays == null) this.warrantyExpirationDays = new LoadSpanProperty(this);
                return this.warrantyExpirationDays;
            }
        }

        public LoadSpanProperty MaintenanceExpirationDays
        {
            get
            {
                if (this.maintenanceExpirationDays == null) this.maintenanceExpirationDays = new LoadSpanProperty(this);
                return this.maintenanceExpirationDays;
            }
        }

        /// <summary>
        /// The copy constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties all list
        /// the 22 properties in this same order. A new property must be added to each of them to be
        /// copied, checked, merged and loaded.
        /// </summary>
        public LoadSpanProperty TrackWarranty
        {
            get
            {
                if (this.trackWarranty == null) this.trackWarranty = new LoadSpanProperty(this);
                return this.trackWarranty;
            }
        }

        public LoadSpanProperty TrackMaintenance
        {
            get
            {
                if (this.trackMaintenance == null) this.trackMaintenance = new LoadSpanProperty(this);
                return this.trackMaintenance;
            }
        }

        /// <summary>
        /// PendingDeletion is a plain flag here; this class gives it no special handling in
        /// copying, merging or dirty checks.
        /// </summary>
        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (this.pendingDeletion == null) this.pendingDeletion = new LoadSpanProperty(this);
                return this.pendingDeletion;
            }
        }

        public LoadSpanProperty IsInventoryType
        {
            get
            {
                if (this.isInventoryType == null) this.isInventoryType = new LoadSpanProperty(this);
                return this.isInventoryType;
            }
        }

        public LoadSpanProperty LowUnitOtherEmail
        {
            get
            {
                if (this.lowUnitOtherEmail == null) this.lowUnitOtherEmail = new LoadSpanProperty(this);
                return this.lowUnitOtherEmail;
            }
        }

        public LoadSpanProperty LowUnitThreshold
        {
            get
            {
                if (this.lowUnitThreshold == null) this.lowUnitThreshold = new LoadSpanProperty(this);
                return this.lowUnitThreshold;
            }
        }

        public LoadSpanProperty MaintenanceWhoToNotify
        {
            get
            {
                if (this.maintenanceWhoToNotify == null) this.maintenanceWhoToNotify = new LoadSpanProperty(this);
                return this.maintenanceWhoToNotify;
            }
        }

        public LoadSpanProperty WarrantyWhoToNotify
        {
            get
            {
                if (this.warrantyWhoToNotify == null) this.warrantyWhoToNotify = new LoadSpanProperty(this);
                return this.warrantyWhoToNotify;
            }
        }

        /// <summary>
        /// LowUnitWhoToNotify is last in each list. LoadProperties reads it only when all 21 other
        /// flags are unloaded, and IsBaseDirty only when none of the others is dirty.
        /// </summary>
        public LoadSpanProperty LowUnitWhoToNotify
        {
            get
            {
                if (this.lowUnitWhoToNotify == null) this.lowUnitWhoToNotify = new LoadSpanProperty(this);
                return this.lowUnitWhoToNotify;
            }
        }


        /// <summary>
        /// Returns true when at least one of the 22 flags is set. The || chain stops at the first
        /// true flag, so later holders may stay unallocated. It ignores the span's own Load.
        /// Example: with only LowUnitThreshold loaded it reads 19 flags and returns true; with none
        /// loaded it reads all 22 and returns false. AssetTypeLoadSpan overrides it to add the
        /// custom-notification map.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Type.Load || this.IsPcAsset.Load || this.ScanID.Load || this.ScanPassword.Load || this.SnmpCommunityString.Load || this.OptionalFields.Load || this.CustomFieldCollectionID.Load || this.WarrantyOtherEmail.Load || this.MaintenanceOtherEmail.Load || this.DefaultWarrantyInterval.Load || this.DefaultMaintenanceInterval.Load || this.WarrantyExpirationDays.Load || this.MaintenanceExpirationDays.Load || this.TrackWarranty.Load || this.TrackMaintenance.Load || this.PendingDeletion.Load || this.IsInventoryType.Load || this.LowUnitOtherEmail.Load || this.LowUnitThreshold.Load || this.MaintenanceWhoToNotify.Load || this.WarrantyWhoToNotify.Load || this.LowUnitWhoToNotify.Load;
            }
        }

        /// <summary>
        /// Returns true when any field's State equals LoadSpanState.Dirty. Like LoadProperties, it
        /// stops at the first match and does not look at the span's own state.
        /// AssetTypeLoadSpan.IsDirty adds the nested map's state to this result.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.Type.State.Equals(LoadSpanState.Dirty) || this.IsPcAsset.State.Equals(LoadSpanState.Dirty) || this.ScanID.State.Equals(LoadSpanState.Dirty) || this.ScanPassword.State.Equals(LoadSpanState.Dirty) || this.SnmpCommunityString.State.Equals(LoadSpanState.Dirty) || this.OptionalFields.State.Equals(LoadSpanState.Dirty) || this.CustomFieldCollectionID.State.Equals(LoadSpanState.Dirty) || this.WarrantyOtherEmail.State.Equals(LoadSpanState.Dirty) || this.MaintenanceOtherEmail.State.Equals(LoadSpanState.Dirty) || this.DefaultWarrantyInterval.State.Equals(LoadSpanState.Dirty) || this.DefaultMaintenanceInterval.State.Equals(LoadSpanState.Dirty) || this.WarrantyExpirationDays.State.Equals(LoadSpanState.Dirty) || this.MaintenanceExpirationDays.State.Equals(LoadSpanState.Dirty) || this.TrackWarranty.State.Equals(LoadSpanState.Dirty) || this.TrackMaintenance.State.Equals(LoadSpanState.Dirty) || this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || this.IsInventoryType.State.Equals(LoadSpanState.Dirty) || this.LowUnitOtherEmail.State.Equals(LoadSpanState.Dirty) || this.LowUnitThreshold.State.Equals(LoadSpanState.Dirty) || this.MaintenanceWhoToNotify.State.Equals(LoadSpanState.Dirty) || this.WarrantyWhoToNotify.State.Equals(LoadSpanState.Dirty) || this.LowUnitWhoToNotify.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Combines another span into this one in two passes. First, each Load flag becomes the OR
        /// of both spans, so a merge can add fields but never drops one. Then each field's state is
        /// handed from the source to SetState. Example: Type.Load false here and true in the source
        /// gives true; true here and false in the source stays true. The span's own Load is not
        /// merged.
        /// </summary>
        internal virtual void Merge(AssetTypeLoadSpan loadSpan)
        {
            this.Type.Load = this.Type.Load || loadSpan.Type.Load;
            this.IsPcAsset.Load = this.IsPcAsset.Load || loadSpan.IsPcAsset.Load;
            this.ScanID.Load = this.ScanID.Load || loadSpan.ScanID.Load;
            this.ScanPassword.Load = this.ScanPassword.Load || loadSpan.ScanPassword.Load;
            this.SnmpCommunityString.Load = this.SnmpCommunityString.Load || loadSpan.SnmpCommunityString.Load;
            this.OptionalFields.Load = this.OptionalFields.Load || loadSpan.OptionalFields.Load;
            this.CustomFieldCollectionID.Load = this.CustomFieldCollectionID.Load || loadSpan.CustomFieldCollectionID.Load;
            this.WarrantyOtherEmail.Load = this.WarrantyOtherEmail.Load || loadSpan.WarrantyOtherEmail.Load;
            this.MaintenanceOtherEmail.Load = this.MaintenanceOtherEmail.Load || loadSpan.MaintenanceOtherEmail.Load;
            this.DefaultWarrantyInterval.Load = this.DefaultWarrantyInterval.Load || loadSpan.DefaultWarrantyInterval.Load;
            this.DefaultMaintenanceInterval.Load = this.DefaultMaintenanceInterval.Load || loadSpan.DefaultMaintenanceInterval.Load;
            this.WarrantyExpirationDays.Load = this.WarrantyExpirationDays.Load || loadSpan.WarrantyExpirationDays.Load;
            this.MaintenanceExpirationDays.Load = this.MaintenanceExpirationDays.Load || loadSpan.MaintenanceExpirationDays.Load;
            this.TrackWarranty.Load = this.TrackWarranty.Load || loadSpan.TrackWarranty.Load;
            this.TrackMaintenance.Load = this.TrackMaintenance.Load || loadSpan.TrackMaintenance.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.IsInventoryType.Load = this.IsInventoryType.Load || loadSpan.IsInventoryType.Load;
            this.LowUnitOtherEmail.Load = this.LowUnitOtherEmail.Load || loadSpan.LowUnitOtherEmail.Load;
            this.LowUnitThreshold.Load = this.LowUnitThreshold.Load || loadSpan.LowUnitThreshold.Load;
            this.MaintenanceWhoToNotify.Load = this.MaintenanceWhoToNotify.Load || loadSpan.MaintenanceWhoToNotify.Load;
            this.WarrantyWhoToNotify.Load = this.WarrantyWhoToNotify.Load || loadSpan.WarrantyWhoToNotify.Load;
            this.LowUnitWhoToNotify.Load = this.LowUnitWhoToNotify.Load || loadSpan.LowUnitWhoToNotify.Load;
            // States are passed on regardless of the source's Load flags, so a field the source
            // left unloaded still passes its state along. How SetState combines states is decided
            // in LoadSpanProperty.
            this.Type.SetState(loadSpan.Type.State);
            this.IsPcAsset.SetState(loadSpan.IsPcAsset.State);
            this.ScanID.SetState(loadSpan.ScanID.State);
            this.ScanPassword.SetState(loadSpan.ScanPassword.State);
            this.SnmpCommunityString.SetState(loadSpan.SnmpCommunityString.State);
            this.OptionalFields.SetState(loadSpan.OptionalFields.State);
            this.CustomFieldCollectionID.SetState(loadSpan.CustomFieldCollectionID.State);
            this.WarrantyOtherEmail.SetState(loadSpan.WarrantyOtherEmail.State);
            this.MaintenanceOtherEmail.SetState(loadSpan.MaintenanceOtherEmail.State);
            this.DefaultWarrantyInterval.SetState(loadSpan.DefaultWarrantyInterval.State);
            this.DefaultMaintenanceInterval.SetState(loadSpan.DefaultMaintenanceInterval.State);
            this.WarrantyExpirationDays.SetState(loadSpan.WarrantyExpirationDays.State);
            this.MaintenanceExpirationDays.SetState(loadSpan.MaintenanceExpirationDays.State);
            this.TrackWarranty.SetState(loadSpan.TrackWarranty.State);
            this.TrackMaintenance.SetState(loadSpan.TrackMaintenance.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.IsInventoryType.SetState(loadSpan.IsInventoryType.State);
            this.LowUnitOtherEmail.SetState(loadSpan.LowUnitOtherEmail.State);
            this.LowUnitThreshold.SetState(loadSpan.LowUnitThreshold.State);
            this.MaintenanceWhoToNotify.SetState(loadSpan.MaintenanceWhoToNotify.State);
            this.WarrantyWhoToNotify.SetState(loadSpan.WarrantyWhoToNotify.State);
            this.LowUnitWhoToNotify.SetState(loadSpan.LowUnitWhoToNotify.State);
        }

        /// <summary>
        /// Sets all 22 flags to true and creates any holder not yet made. It neither sets the
        /// span's own Load nor calls LoadSpanBase.LoadAllProperties. AssetTypeLoadSpan calls this
        /// first and then loads its nested map.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Type.Load = true;
            this.IsPcAsset.Load = true;
            this.ScanID.Load = true;
            this.ScanPassword.Load = true;
            this.SnmpCommunityString.Load = true;
            this.OptionalFields.Load = true;
            this.CustomFieldCollectionID.Load = true;
            this.WarrantyOtherEmail.Load = true;
            this.MaintenanceOtherEmail.Load = true;
            this.DefaultWarrantyInterval.Load = true;
            this.DefaultMaintenanceInterval.Load = true;
            this.WarrantyExpirationDays.Load = true;
            this.MaintenanceExpirationDays.Load = true;
            this.TrackWarranty.Load = true;
            this.TrackMaintenance.Load = true;
            this.PendingDeletion.Load = true;
            this.IsInventoryType.Load = true;
            this.LowUnitOtherEmail.Load = true;
            this.LowUnitThreshold.Load = true;
            this.MaintenanceWhoToNotify.Load = true;
            this.WarrantyWhoToNotify.Load = true;
            this.LowUnitWhoToNotify.Load = true;
        }
    }
}
