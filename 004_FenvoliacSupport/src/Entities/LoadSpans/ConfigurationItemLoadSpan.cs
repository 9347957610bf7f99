/*
 * Describes which parts of a configuration item to load and tracks dirty state for each part,
 * adding derived display properties, related-entity child spans and an audit helper to the
 * generated base. Child spans and properties are created lazily by their getters, so any read
 * creates them, including the reads inside LoadProperties, IsDirty and Merge. On first access, the
 * derived properties such as DisplayName subscribe LoadSetTrue handlers that turn on the base
 * properties they are built from. The copy constructor and Merge carry load flags and states over
 * from another span, recursing into a child span only when that span's Load flag is set.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Each instance owns the child load spans its getters create, and passes itself to them as
    /// their instantiating span.
    /// </summary>
    public class ConfigurationItemLoadSpan : ConfigurationItemLoadSpanBase
    {
        /// <summary>
        /// Each backing field below stays null until its property getter first runs, except that
        /// the copy constructor fills the four child-span fields directly when the source requests
        /// them.
        /// </summary>
        private LoadSpanProperty displayName;
        private CustomerLoadSpan otherCustomersToNotify;
        private SupportRepresentativeLoadSpan otherRepsToNotify;
        private ConfigurationItemRelationshipMapLoadSpan relationships;
        private GroupLoadSpan groups;
        /// <summary>
        /// In this class, only UpdateCustomLoadSpanStatesForAudit writes to this property. It marks
        /// it Dirty when CriticalDaysOfOperation or any day's start or end time is Dirty.
        /// </summary>
        private LoadSpanProperty hoursOfOperation;
        private LoadSpanProperty othersToNotify;
        private LoadSpanProperty primaryOwnerDisplayName;
        private LoadSpanProperty primaryOwnerEmailAddress;
        private LoadSpanProperty vendorDisplayName;
        private LoadSpanProperty vendorEmailAddress;
        private LoadSpanProperty associatedItemDisplayName;
        #region Constructors

        /// <summary>
        /// Constructor to create a new load span with nothing loaded.
        /// </summary>
        public ConfigurationItemLoadSpan() : this(false, null) { }
        
        /// <summary>
        /// Constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        public ConfigurationItemLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        
        /// <summary>
        /// Internal constructor to create a new load span.
        /// </summary>
        /// <param name="loadAllProperties">Loads all properties if true.</param>
        /// <param name="instantiatingLoadSpan">The load span that created this load span.</param>
        internal ConfigurationItemLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Copy constructor: once base(loadSpan) has run, this body copies the Load flags of five
        /// derived properties and deep-copies the requested child spans. The derived properties are
        /// new at this point, so their getters attach the LoadSetTrue handlers before any flag is
        /// assigned.
        /// </summary>
        internal ConfigurationItemLoadSpan(ConfigurationItemLoadSpan loadSpan) : base(loadSpan)
        {
            DisplayName.Load = loadSpan.DisplayName.Load;
            PrimaryOwnerDisplayName.Load = loadSpan.PrimaryOwnerDisplayName.Load;
            PrimaryOwnerEmailAddress.Load = loadSpan.PrimaryOwnerEmailAddress.Load;
            VendorDisplayName.Load = loadSpan.VendorDisplayName.Load;
            AssociatedItemDisplayName.Load = loadSpan.AssociatedItemDisplayName.Load;

            // A child span whose source Load flag is false is not copied. Its field stays null,
            // and the getter later creates an empty span owned by this instance, so these four
            // child spans are never shared with the source. Reading the source's getter here can
            // create an empty child on the source.
            if (loadSpan.OtherCustomersToNotify.Load)
            {
                this.otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
            }

            if (loadSpan.OtherRepsToNotify.Load)
            {
                this.otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
            }

            if (loadSpan.Relationships.Load)
            {
                this.relationships = new ConfigurationItemRelationshipMapLoadSpan(loadSpan.Relationships);
            }

            if (loadSpan.Groups.Load)
            {
                this.groups = new GroupLoadSpan(loadSpan.Groups);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter creates the property on first access and subscribes DisplayName_LoadSetTrue
        /// exactly once, because later reads find the field already set. Assigning the field
        /// anywhere else would skip that subscription.
        /// </summary>
        public LoadSpanProperty DisplayName
        {
            get
            {
                if (this.displayName == null)
                {
                    this.displayName = new LoadSpanProperty(this);
                    this.displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
                }
                return this.displayName;
            }
        }

        public LoadSpanProperty PrimaryOwnerDisplayName
        {
            get
            {
                if (this.primaryOwnerDisplayName == null)
                {
                    this.primaryOwnerDisplayName = new LoadSpanProperty(this);
                    this.primaryOwnerDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(PrimaryOwnerDisplayName_LoadSetTrue);
                }
                return this.primaryOwnerDisplayName;
            }
        }

        public LoadSpanProperty PrimaryOwnerEmailAddress
        {
            get
            {
                if (this.primaryOwnerEmailAddress == null)
                {
                    this.primaryOwnerEmailAddress = new LoadSpanProperty(this);
                    this.primaryOwnerEmailAddress.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(PrimaryOwnerEmailAddress_LoadSetTrue);
                }
                return this.primaryOwnerEmailAddress;
            }
        }

        public LoadSpanProperty VendorDisplayName
        {
            get
            {
                if (this.vendorDisplayName == null)
                {
                    this.vendorDisplayName = new LoadSpanProperty(this);
                    this.vendorDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(VendorDisplayName_LoadSetTrue);
                }
                return this.vendorDisplayName;
            }
        }

        public LoadSpanProperty VendorEmailAddress
        {
            get
            {
                if (this.vendorEmailAddress == null)
                {
                    this.vendorEmailAddress = new LoadSpanProperty(this);
                    this.vendorEmailAddress.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(VendorEmailAddress_LoadSetTrue);
                }
                return this.vendorEmailAddress;
            }
        }

        public LoadSpanProperty AssociatedItemDisplayName
        {
            get
            {
                if (this.associatedItemDisplayName == null)
                {
                    this.associatedItemDisplayName = new LoadSpanProperty(this);
                    this.associatedItemDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AssociatedItemDisplayName_LoadSetTrue);
                }
                return this.associatedItemDisplayName;
            }
        }

        /// <summary>
        /// Gets the OtherCustomersToNotify.
        /// </summary>
        public CustomerLoadSpan OtherCustomersToNotify
        {
            // The child is created with loadAllProperties false and this span as its instantiating
            // span, so it starts with nothing requested.
            get
            {
                if (this.otherCustomersToNotify == null)
                {
                    this.otherCustomersToNotify = new CustomerLoadSpan(false, this);
                }
                return this.otherCustomersToNotify;
            }
        }

        /// <summary>
        /// Gets the OtherRepsToNotify.
        /// </summary>
        public SupportRepresentativeLoadSpan OtherRepsToNotify
        {
            get
            {
                if (this.otherRepsToNotify == null)
                {
                    this.otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);
                }
                return this.otherRepsToNotify;
            }
        }

        /// <summary>
        /// Gets the Relationships.
        /// </summary>
        public ConfigurationItemRelationshipMapLoadSpan Relationships
        {
            get
            {
                if (this.relationships == null)
                {
                    this.relationships = new ConfigurationItemRelationshipMapLoadSpan(false, this);
                }
                return this.relationships;
            }
        }

        /// <summary>
        /// Gets the Groups.
        /// </summary>
        public GroupLoadSpan Groups
        {
            get
            {
                if (this.groups == null)
                {
                    this.groups = new GroupLoadSpan(false, this);
                }
                return this.groups;
            }
        }

        public LoadSpanProperty HoursOfOperation
        {
            get
            {
                if (this.hoursOfOperation == null)
                {
                    this.hoursOfOperation = new LoadSpanProperty(this);
                }
                return this.hoursOfOperation;
            }
        }

        public LoadSpanProperty OthersToNotify
        {
            get
            {
                if (this.othersToNotify == null)
                {
                    this.othersToNotify = new LoadSpanProperty(this);
                }
                return this.othersToNotify;
            }
        }


        #endregion

        #region Internal Methods

        /// <summary>
        /// True when the base reports something to load, or when any listed derived property or
        /// child span has Load set. Example: a new span with only Groups.Load set returns true
        /// through the last term, although no scalar property is requested. Each term calls a lazy
        /// getter, so evaluating this can create members, and short-circuiting stops at the first
        /// true term, leaving later members uncreated.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties
                       || DisplayName.Load
                       || PrimaryOwnerDisplayName.Load
                       || PrimaryOwnerEmailAddress.Load
                       || VendorDisplayName.Load
                       || AssociatedItemDisplayName.Load
                       || OtherCustomersToNotify.Load
                       || OtherRepsToNotify.Load
                       || Relationships.Load
                       || Groups.Load;
            }
        }

        #endregion

        /// <summary>
        /// True if the base's IsBaseDirty reports a dirty property, or if any listed derived
        /// property or child span has State Dirty. base.IsBaseDirty names the base class member,
        /// not the private property of the same name declared here. Run
        /// UpdateCustomLoadSpanStatesForAudit first if the derived display properties should
        /// reflect their underlying properties.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty ||
                       this.DisplayName.State.Equals(LoadSpanState.Dirty) ||
                       this.PrimaryOwnerDisplayName.State.Equals(LoadSpanState.Dirty) ||
                       this.PrimaryOwnerEmailAddress.State.Equals(LoadSpanState.Dirty) ||
                       this.VendorDisplayName.State.Equals(LoadSpanState.Dirty) ||
                       this.AssociatedItemDisplayName.State.Equals(LoadSpanState.Dirty) ||
                       this.OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty) ||
                       this.OtherRepsToNotify.State.Equals(LoadSpanState.Dirty) ||
                       this.Relationships.State.Equals(LoadSpanState.Dirty) ||
                       this.Groups.State.Equals(LoadSpanState.Dirty);
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// base.Merge runs first. Each child span is then merged recursively only when the source
        /// requests it, and afterwards every listed member takes the source's state through
        /// SetState. Reading the source's getters can create empty children on the source.
        /// </summary>
        internal override void Merge(ConfigurationItemLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            if (loadSpan.OtherCustomersToNotify.Load)
            {
                this.OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
            }
            if (loadSpan.OtherRepsToNotify.Load)
            {
                this.OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
            }
            if (loadSpan.Relationships.Load)
            {
                this.Relationships.Merge(loadSpan.Relationships);
            }

            if (loadSpan.Groups.Load)
            {
                this.Groups.Merge(loadSpan.Groups);
            }

            // SetState runs for each listed member whatever its Load flag, including the child
            // spans the branches above skipped.
            this.DisplayName.SetState(loadSpan.DisplayName.State);
            this.PrimaryOwnerDisplayName.SetState(loadSpan.PrimaryOwnerDisplayName.State);
            this.PrimaryOwnerEmailAddress.SetState(loadSpan.PrimaryOwnerEmailAddress.State);
            this.VendorDisplayName.SetState(loadSpan.VendorDisplayName.State);
            this.AssociatedItemDisplayName.SetState(loadSpan.AssociatedItemDisplayName.State);
            this.OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
            this.OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
            this.Relationships.SetState(loadSpan.Relationships.State);
            this.Groups.SetState(loadSpan.Groups.State);
        }

        /// <summary>
        /// Calls the base first, then sets Load on the five derived display properties and the four
        /// child spans listed here. The LoadSetTrue handlers subscribed in the getters are what
        /// link the derived flags to base properties such as Name.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.DisplayName.Load = true;
            this.PrimaryOwnerDisplayName.Load = true;
            this.PrimaryOwnerEmailAddress.Load = true;
            this.VendorDisplayName.Load = true;
            this.AssociatedItemDisplayName.Load = true;
            this.OtherCustomersToNotify.Load = true;
            this.OtherRepsToNotify.Load = true;
            this.Relationships.Load = true;
            this.Groups.Load = true;
        }

        /// <summary>
        /// Requesting DisplayName also requests the base Name property.
        /// </summary>
        private void DisplayName_LoadSetTrue()
        {
            this.Name.Load = true;
        }

        /// <summary>
        /// Both the customer-owner and the rep-owner child spans have their DisplayName requested.
        /// </summary>
        private void PrimaryOwnerDisplayName_LoadSetTrue()
        {
            this.PrimaryCustomerOwner.DisplayName.Load = true;
            this.PrimaryRepOwner.DisplayName.Load = true;
        }

        /// <summary>
        /// Same pattern as the display name: both owner spans have EmailAddress requested.
        /// </summary>
        private void PrimaryOwnerEmailAddress_LoadSetTrue()
        {
            this.PrimaryCustomerOwner.EmailAddress.Load = true;
            this.PrimaryRepOwner.EmailAddress.Load = true;
        }

        /// <summary>
        /// DisplayName is requested on all three vendor spans: company, customer and rep.
        /// </summary>
        private void VendorDisplayName_LoadSetTrue()
        {
            this.CompanyVendor.DisplayName.Load = true;
            this.CustomerVendor.DisplayName.Load = true;
            this.RepVendor.DisplayName.Load = true;
        }

        /// <summary>
        /// The vendor email is requested along different paths: through the company vendor's
        /// PrimaryContact, and directly on the customer and rep vendor spans.
        /// </summary>
        private void VendorEmailAddress_LoadSetTrue()
        {
            this.CompanyVendor.PrimaryContact.EmailAddress.Load = true;
            this.CustomerVendor.EmailAddress.Load = true;
            this.RepVendor.EmailAddress.Load = true;
        }

        /// <summary>
        /// Requests DisplayName on all six associated-entity spans.
        /// </summary>
        private void AssociatedItemDisplayName_LoadSetTrue()
        {
            this.AssociatedAsset.DisplayName.Load = true;
            this.AssociatedCompany.DisplayName.Load = true;
            this.AssociatedCustomer.DisplayName.Load = true;
            this.AssociatedRep.DisplayName.Load = true;
            this.AssociatedRepGroup.DisplayName.Load = true;
            this.AssociatedCustomerGroup.DisplayName.Load = true;
        }

        /// <summary>
        /// Sets the custom LoadSpan dirty bits for Audit properties.
        /// </summary>
        internal void UpdateCustomLoadSpanStatesForAudit()
        {
            // Rolls Dirty upward: each derived property becomes Dirty when any property it depends
            // on is Dirty. This method only ever sets Dirty and never clears it, so the underlying
            // states must be set before it is called. Example: if only MondayStartTime is Dirty,
            // HoursOfOperation becomes Dirty and the other three checks leave their properties
            // unchanged.
            if(this.CriticalDaysOfOperation.State == LoadSpanState.Dirty
                || this.SundayEndTime.State == LoadSpanState.Dirty
                || this.SundayStartTime.State == LoadSpanState.Dirty
                || this.MondayEndTime.State == LoadSpanState.Dirty
                || this.MondayStartTime.State == LoadSpanState.Dirty
                || this.TuesdayEndTime.State == LoadSpanState.Dirty
                || this.TuesdayStartTime.State == LoadSpanState.Dirty
                || this.WednesdayEndTime.State == LoadSpanState.Dirty
                || this.WednesdayStartTime.State == LoadSpanState.Dirty
                || this.ThursdayEndTime.State == LoadSpanState.Dirty
                || this.ThursdayStartTime.State == LoadSpanState.Dirty
                || this.FridayEndTime.State == LoadSpanState.Dirty
                || this.FridayStartTime.State == LoadSpanState.Dirty
                || this.SaturdayEndTime.State == LoadSpanState.Dirty
                || this.SaturdayStartTime.State == LoadSpanState.Dirty)
            {
                this.HoursOfOperation.SetState(LoadSpanState.Dirty);
            }

            // These checks test the owner child spans' own State, not the states of the properties
            // inside them.
            if(this.PrimaryCustomerOwner.State == LoadSpanState.Dirty
                || this.PrimaryRepOwner.State == LoadSpanState.Dirty)
            {
                this.PrimaryOwnerDisplayName.SetState(LoadSpanState.Dirty);
            }

            // A change in any of the three vendor spans marks only VendorDisplayName, not
            // VendorEmailAddress.
            if(this.CustomerVendor.State == LoadSpanState.Dirty
                || this.CompanyVendor.State == LoadSpanState.Dirty
                || this.RepVendor.State == LoadSpanState.Dirty)
            {
                this.VendorDisplayName.SetState(LoadSpanState.Dirty);
            }

            // A Dirty state on any of the six associated-entity spans marks
            // AssociatedItemDisplayName.
            if(this.AssociatedAsset.State == LoadSpanState.Dirty
                || this.AssociatedCompany.State == LoadSpanState.Dirty
                || this.AssociatedCustomer.State == LoadSpanState.Dirty
                || this.AssociatedRep.State == LoadSpanState.Dirty
                || this.AssociatedRepGroup.State == LoadSpanState.Dirty
                || this.AssociatedCustomerGroup.State == LoadSpanState.Dirty)
            {
                this.AssociatedItemDisplayName.SetState(LoadSpanState.Dirty);
            }
        }
    }
}
