/*
 * Describes what to load for a service contract. That covers the generated base properties, twelve
 * related child spans built on first access, and pseudo-properties whose load flags pull in the
 * stored fields they depend on. Each child getter builds its span with this span as the
 * instantiating span. Reading LoadProperties or IsDirty can therefore create children as a side
 * effect. The copy constructor and Merge walk the children in the same order and copy or combine
 * only those the source loads. UpdateHoursOfOperationForAudit folds per-day time changes into one
 * HoursOfOperation state.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// Summary description for ServiceContractLoadSpan.
    /// </summary>
    public class ServiceContractLoadSpan : Generated.ServiceContractLoadSpanBase, IWorkItemLoadSpan
    {
        /// <summary>
        /// Child spans stay null until their getter, or the copy constructor, fills them in.
        /// </summary>
        private CustomerLoadSpan customerInternalContacts;
        private CustomerLoadSpan customerExternalContacts;
        private CompanyLoadSpan companyInternalContacts;
        private CompanyLoadSpan companyExternalContacts;
        private SupportRepresentativeLoadSpan supportRepresentativeInternalContacts;
        private SupportRepresentativeLoadSpan supportRepresentativeExternalContacts;
        private CustomerLoadSpan customers;
        private CompanyLoadSpan companies;
        private AssetLoadSpan assets;
        private ServiceContractAttachmentLoadSpan attachments;
        private IncidentLoadSpan incidents;
        private ChangeLoadSpan changes;
        #region PseudoProperties
        /// <summary>
        /// Load flags for pseudo-properties, kept apart from the generated base. Most of their
        /// getters hook a LoadSetTrue handler that turns on the base fields they depend on.
        /// </summary>
        private LoadSpanProperty blockedDates;
        private LoadSpanProperty remainingCount;
        private LoadSpanProperty adjustedDurationCount;
        private LoadSpanProperty adjustedUsedCount;
        private LoadSpanProperty adjustedRemainderValueOne;
        private LoadSpanProperty durationLabel;
        private LoadSpanProperty hoursOfOperation;
        private LoadSpanProperty withinHoursOfOperation;
        #endregion

        /// <summary>
        /// Default span: nothing marked for load and no instantiating span.
        /// </summary>
        public ServiceContractLoadSpan()
            : this(false, null)
        {
        }

        public ServiceContractLoadSpan(
            bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Children made later by the getters get this span as their instantiating span, not the
        /// one passed in here.
        /// </summary>
        internal ServiceContractLoadSpan(
            bool loadAllProperties,
            LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Deep copy. A child is copied through its own copy constructor only when the source loads
        /// it. The others stay null here and are built empty on first access. Reading the source's
        /// getters can itself create empty children on the source.
        /// </summary>
        internal ServiceContractLoadSpan(
            ServiceContractLoadSpan loadSpan)
            : base(loadSpan)
        {
            if (loadSpan.CustomerInternalContacts.Load)
            {
                this.customerInternalContacts = new CustomerLoadSpan(loadSpan.CustomerInternalContacts);
            }

            if (loadSpan.CustomerExternalContacts.Load)
            {
                this.customerExternalContacts = new CustomerLoadSpan(loadSpan.CustomerExternalContacts);
            }

            if (loadSpan.CompanyInternalContacts.Load)
            {
                this.companyInternalContacts = new CompanyLoadSpan(loadSpan.CompanyInternalContacts);
            }

            if (loadSpan.CompanyExternalContacts.Load)
            {
                this.companyExternalContacts = new CompanyLoadSpan(loadSpan.CompanyExternalContacts);
            }

            if (loadSpan.SupportRepresentativeInternalContacts.Load)
            {
                this.supportRepresentativeInternalContacts = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativeInternalContacts);
            }

            if (loadSpan.SupportRepresentativeExternalContacts.Load)
            {
                this.supportRepresentativeExternalContacts = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativeExternalContacts);
            }

            if (loadSpan.Customers.Load)
            {
                this.customers = new CustomerLoadSpan(loadSpan.Customers);
            }

            if (loadSpan.Companies.Load)
            {
                this.companies = new CompanyLoadSpan(loadSpan.Companies);
            }

            if (loadSpan.Assets.Load)
            {
                this.assets = new AssetLoadSpan(loadSpan.Assets);
            }

            if (loadSpan.Attachments.Load)
            {
                this.attachments = new ServiceContractAttachmentLoadSpan(loadSpan.Attachments);
            }

            if (loadSpan.Incidents.Load)
            {
                this.incidents = new IncidentLoadSpan(loadSpan.Incidents);
            }

            if (loadSpan.Changes.Load)
            {
                this.changes = new ChangeLoadSpan(loadSpan.Changes);
            }

            #region PseudoProperties
            // These flags are set through this span's getters, so each LoadSetTrue handler is
            // attached before its flag is assigned. A true flag can therefore switch on the base
            // fields it depends on.
            this.BlockedDates.Load = loadSpan.BlockedDates.Load;
            this.RemainingCount.Load = loadSpan.RemainingCount.Load;
            this.AdjustedDurationCount.Load = loadSpan.AdjustedDurationCount.Load;
            this.AdjustedUsedCount.Load = loadSpan.AdjustedUsedCount.Load;
            this.AdjustedRemainderValueOne.Load = loadSpan.AdjustedRemainderValueOne.Load;
            this.DurationLabel.Load = loadSpan.DurationLabel.Load;
            this.WithinHoursOfOperation.Load = loadSpan.WithinHoursOfOperation.Load;
            #endregion
        }

        /// <summary>
        /// Built on first access with loading off and this span as its instantiating span. Later
        /// calls return the same instance, so flags set on it are kept.
        /// </summary>
        public CustomerLoadSpan CustomerInternalContacts
        {
            get
            {
                if (this.customerInternalContacts == null)
                {
                    this.customerInternalContacts = new CustomerLoadSpan(false, this);
                }

                return this.customerInternalContacts;
            }
        }

        /// <summary>
        /// Same lazy pattern as CustomerInternalContacts, held in a separate span so internal and
        /// external contacts can be selected on their own.
        /// </summary>
        public CustomerLoadSpan CustomerExternalContacts
        {
            get
            {
                if (this.customerExternalContacts == null)
                {
                    this.customerExternalContacts = new CustomerLoadSpan(false, this);
                }

                return this.customerExternalContacts;
            }
        }

        /// <summary>
        /// Company contacts get their own lazily built span, independent of the Companies span
        /// below.
        /// </summary>
        public CompanyLoadSpan CompanyInternalContacts
        {
            get
            {
                if (this.companyInternalContacts == null)
                {
                    this.companyInternalContacts = new CompanyLoadSpan(false, this);
                }

                return this.companyInternalContacts;
            }
        }

        public CompanyLoadSpan CompanyExternalContacts
        {
            get
            {
                if (this.companyExternalContacts == null)
                {
                    this.companyExternalContacts = new CompanyLoadSpan(false, this);
                }

                return this.companyExternalContacts;
            }
        }

        /// <summary>
        /// Support representative contacts, built lazily like the others.
        /// </summary>
        public SupportRepresentativeLoadSpan SupportRepresentativeInternalContacts
        {
            get
            {
                if (this.supportRepresentativeInternalContacts == null)
                {
                    this.supportRepresentativeInternalContacts = new SupportRepresentativeLoadSpan(false, this);
                }

                return this.supportRepresentativeInternalContacts;
            }
        }

        public SupportRepresentativeLoadSpan SupportRepresentativeExternalContacts
        {
            get
            {
                if (this.supportRepresentativeExternalContacts == null)
                {
                    this.supportRepresentativeExternalContacts = new SupportRepresentativeLoadSpan(false, this);
                }

                return this.supportRepresentativeExternalContacts;
            }
        }

        /// <summary>
        /// The IWorkItemLoadSpan Customer property also returns this instance, so both names share
        /// one span.
        /// </summary>
        public CustomerLoadSpan Customers
        {
            get
            {
                if (this.customers == null)
                {
                    this.customers = new CustomerLoadSpan(false, this);
                }

                return this.customers;
            }
        }

        public CompanyLoadSpan Companies
        {
            get
            {
                if (this.companies == null)
                {
                    this.companies = new CompanyLoadSpan(false, this);
                }

                return this.companies;
            }
        }

        /// <summary>
        /// Related assets, built lazily with this span as the instantiating span.
        /// </summary>
        public AssetLoadSpan Assets
        {
            get
            {
                if (this.assets == null)
                {
                    this.assets = new AssetLoadSpan(false, this);
                }

                return this.assets;
            }
        }

        public ServiceContractAttachmentLoadSpan Attachments
        {
            get
            {
                if (this.attachments == null)
                {
                    this.attachments = new ServiceContractAttachmentLoadSpan(false, this);
                }

                return this.attachments;
            }
        }

        /// <summary>
        /// The span kept for the Incidents relation; AssociatedIncidents does not return it.
        /// </summary>
        public IncidentLoadSpan Incidents
        {
            get
            {
                if (this.incidents == null)
                {
                    this.incidents = new IncidentLoadSpan(false, this);
                }

                return this.incidents;
            }
        }

        public ChangeLoadSpan Changes
        {
            get
            {
                if (this.changes == null)
                {
                    this.changes = new ChangeLoadSpan(false, this);
                }

                return this.changes;
            }
        }

        #region PseudoProperties
        /// <summary>
        /// Plain flag with no handler. WithinHoursOfOperation's handler turns it on.
        /// </summary>
        public LoadSpanProperty BlockedDates
        {
            get
            {
                if (this.blockedDates == null)
                {
                    this.blockedDates = new LoadSpanProperty(this);
                }

                return this.blockedDates;
            }
        }

        /// <summary>
        /// The handler is subscribed only when the property is first built, so each instance is
        /// wired once. It marks the inputs of both adjusted counts.
        /// </summary>
        public LoadSpanProperty RemainingCount
        {
            get
            {
                if (this.remainingCount == null)
                {
                    this.remainingCount = new LoadSpanProperty(this);
                    this.remainingCount.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(RemainingCount_LoadSetTrue);
                }

                return this.remainingCount;
            }
        }

        /// <summary>
        /// The handler marks DurationCount and DurationCountType.
        /// </summary>
        public LoadSpanProperty AdjustedDurationCount
        {
            get
            {
                if (this.adjustedDurationCount == null)
                {
                    this.adjustedDurationCount = new LoadSpanProperty(this);
                    this.adjustedDurationCount.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AdjustedDurationCount_LoadSetTrue);
                }

                return this.adjustedDurationCount;
            }
        }

        /// <summary>
        /// The handler marks UsedCount and DurationCountType.
        /// </summary>
        public LoadSpanProperty AdjustedUsedCount
        {
            get
            {
                if (this.adjustedUsedCount == null)
                {
                    this.adjustedUsedCount = new LoadSpanProperty(this);
                    this.adjustedUsedCount.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AdjustedUsedCount_LoadSetTrue);
                }

                return this.adjustedUsedCount;
            }
        }

        /// <summary>
        /// The handler marks ReminderValueOne, ContractType and DurationCountType.
        /// </summary>
        public LoadSpanProperty AdjustedRemainderValueOne
        {
            get
            {
                if (this.adjustedRemainderValueOne == null)
                {
                    this.adjustedRemainderValueOne = new LoadSpanProperty(this);
                    this.adjustedRemainderValueOne.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AdjustedRemainderValueOne_LoadSetTrue);
                }

                return this.adjustedRemainderValueOne;
            }
        }

        /// <summary>
        /// The handler also sets the two adjusted-count flags, so their own handlers can run in
        /// turn.
        /// </summary>
        public LoadSpanProperty DurationLabel
        {
            get
            {
                if (this.durationLabel == null)
                {
                    this.durationLabel = new LoadSpanProperty(this);
                    this.durationLabel.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DurationLabel_LoadSetTrue);
                }

                return this.durationLabel;
            }
        }

        /// <summary>
        /// Has no handler; UpdateHoursOfOperationForAudit sets its state.
        /// </summary>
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

        /// <summary>
        /// The handler marks DaysOpen, BlockedDates and every day's start and end time.
        /// </summary>
        public LoadSpanProperty WithinHoursOfOperation
        {
            get
            {
                if (this.withinHoursOfOperation == null)
                {
                    this.withinHoursOfOperation = new LoadSpanProperty(this);
                    this.withinHoursOfOperation.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(WithinHoursOfOperation_LoadSetTrue);
                }

                return this.withinHoursOfOperation;
            }
        }
        #endregion
        /// <summary>
        /// True when anything is to be loaded: the base flags, any child, or any listed
        /// pseudo-property. The || chain stops at the first true term, and later getters are not
        /// called. For example, if the base is false and only Assets.Load is true, the spans up to
        /// Assets are created and Attachments onward are not.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties
                    || this.CustomerInternalContacts.Load
                    || this.CustomerExternalContacts.Load
                    || this.CompanyInternalContacts.Load
                    || this.CompanyExternalContacts.Load
                    || this.SupportRepresentativeInternalContacts.Load
                    || this.SupportRepresentativeExternalContacts.Load
                    || this.Customers.Load
                    || this.Companies.Load
                    || this.Assets.Load
                    || this.Attachments.Load
                    || this.Incidents.Load
                    || this.Changes.Load
                    || this.BlockedDates.Load
                    || this.RemainingCount.Load
                    || this.AdjustedDurationCount.Load
                    || this.AdjustedUsedCount.Load
                    || this.AdjustedRemainderValueOne.Load
                    || this.DurationLabel.Load
                    || this.WithinHoursOfOperation.Load;
            }
        }

        /// <summary>
        /// Dirty if the base reports dirty or any child or listed pseudo-property has State Dirty.
        /// Like LoadProperties, it stops at the first true term, and only the getters it reaches
        /// build their objects.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return base.IsBaseDirty
                    || this.CustomerInternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.CustomerExternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.CompanyInternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.CompanyExternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.SupportRepresentativeInternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.SupportRepresentativeExternalContacts.State.Equals(LoadSpanState.Dirty)
                    || this.Customers.State.Equals(LoadSpanState.Dirty)
                    || this.Companies.State.Equals(LoadSpanState.Dirty)
                    || this.Attachments.State.Equals(LoadSpanState.Dirty)
                    || this.Incidents.State.Equals(LoadSpanState.Dirty)
                    || this.Changes.State.Equals(LoadSpanState.Dirty)
                    || this.Assets.State.Equals(LoadSpanState.Dirty)
                    || this.BlockedDates.State.Equals(LoadSpanState.Dirty)
                    || this.RemainingCount.State.Equals(LoadSpanState.Dirty)
                    || this.AdjustedDurationCount.State.Equals(LoadSpanState.Dirty)
                    || this.AdjustedUsedCount.State.Equals(LoadSpanState.Dirty)
                    || this.AdjustedRemainderValueOne.State.Equals(LoadSpanState.Dirty)
                    || this.DurationLabel.State.Equals(LoadSpanState.Dirty)
                    || this.WithinHoursOfOperation.State.Equals(LoadSpanState.Dirty);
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
        /// Combines another span into this one in a fixed order. The base goes first. Each child
        /// the source loads is then merged recursively, and pseudo-property flags are ORed. Last,
        /// every child's and pseudo-property's state is passed from the source to SetState.
        /// </summary>
        internal override void Merge(ServiceContractLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // Children the source does not load are left as they are here.
            if (loadSpan.CustomerInternalContacts.Load)
            {
                this.CustomerInternalContacts.Merge(loadSpan.CustomerInternalContacts);
            }

            if (loadSpan.CustomerExternalContacts.Load)
            {
                this.CustomerExternalContacts.Merge(loadSpan.CustomerExternalContacts);
            }

            if (loadSpan.CompanyInternalContacts.Load)
            {
                this.CompanyInternalContacts.Merge(loadSpan.CompanyInternalContacts);
            }

            if (loadSpan.CompanyExternalContacts.Load)
            {
                this.CompanyExternalContacts.Merge(loadSpan.CompanyExternalContacts);
            }

            if (loadSpan.SupportRepresentativeInternalContacts.Load)
            {
                this.SupportRepresentativeInternalContacts.Merge(loadSpan.SupportRepresentativeInternalContacts);
            }

            if (loadSpan.SupportRepresentativeExternalContacts.Load)
            {
                this.SupportRepresentativeExternalContacts.Merge(loadSpan.SupportRepresentativeExternalContacts);
            }

            if (loadSpan.Customers.Load)
            {
                this.Customers.Merge(loadSpan.Customers);
            }

            if (loadSpan.Companies.Load)
            {
                this.Companies.Merge(loadSpan.Companies);
            }

            if (loadSpan.Assets.Load)
            {
                this.Assets.Merge(loadSpan.Assets);
            }

            if (loadSpan.Attachments.Load)
            {
                this.Attachments.Merge(loadSpan.Attachments);
            }

            if (loadSpan.Incidents.Load)
            {
                this.Incidents.Merge(loadSpan.Incidents);
            }

            if (loadSpan.Changes.Load)
            {
                this.Changes.Merge(loadSpan.Changes);
            }

            #region PseudoProperties
            // The OR keeps this span's own requests. For example, this false and source true gives
            // true, and this true and source false stays true. Assignment goes through the getter,
            // so the handler is attached first.
            this.BlockedDates.Load = this.BlockedDates.Load || loadSpan.BlockedDates.Load;
            this.RemainingCount.Load = this.RemainingCount.Load || loadSpan.RemainingCount.Load;
            this.AdjustedDurationCount.Load = this.AdjustedDurationCount.Load || loadSpan.AdjustedDurationCount.Load;
            this.AdjustedUsedCount.Load = this.AdjustedUsedCount.Load || loadSpan.AdjustedUsedCount.Load;
            this.AdjustedRemainderValueOne.Load = this.AdjustedRemainderValueOne.Load || loadSpan.AdjustedRemainderValueOne.Load;
            this.DurationLabel.Load = this.DurationLabel.Load || loadSpan.DurationLabel.Load;
            this.WithinHoursOfOperation.Load = this.WithinHoursOfOperation.Load || loadSpan.WithinHoursOfOperation.Load;
            #endregion

            // Runs after the loads are combined and reaches every child whatever its Load flag.
            // Any child still null on either span is created here.
            this.CustomerInternalContacts.SetState(loadSpan.CustomerInternalContacts.State);
            this.CustomerExternalContacts.SetState(loadSpan.CustomerExternalContacts.State);
            this.CompanyInternalContacts.SetState(loadSpan.CompanyInternalContacts.State);
            this.CompanyExternalContacts.SetState(loadSpan.CompanyExternalContacts.State);
            this.SupportRepresentativeInternalContacts.SetState(loadSpan.SupportRepresentativeInternalContacts.State);
            this.SupportRepresentativeExternalContacts.SetState(loadSpan.SupportRepresentativeExternalContacts.State);
            this.Customers.SetState(loadSpan.Customers.State);
            this.Companies.SetState(loadSpan.Companies.State);
            this.Assets.SetState(loadSpan.Assets.State);
            this.Assets.Load = this.Assets.Load || loadSpan.Assets.Load;
            this.Attachments.SetState(loadSpan.Attachments.State);
            this.Incidents.SetState(loadSpan.Incidents.State);
            this.Changes.SetState(loadSpan.Changes.State);
            #region PseudoProperties
            this.BlockedDates.SetState(loadSpan.BlockedDates.State);
            this.RemainingCount.SetState(loadSpan.RemainingCount.State);
            this.AdjustedDurationCount.SetState(loadSpan.AdjustedDurationCount.State);
            this.AdjustedUsedCount.SetState(loadSpan.AdjustedUsedCount.State);
            this.AdjustedRemainderValueOne.SetState(loadSpan.AdjustedRemainderValueOne.State);
            this.DurationLabel.SetState(loadSpan.DurationLabel.State);
            this.WithinHoursOfOperation.SetState(loadSpan.WithinHoursOfOperation.State);
            #endregion
        }

        /// <summary>
        /// Turns on the base properties, then the children and pseudo-properties below. The pseudo
        /// flags go through their getters, so their handlers are hooked before the flags are set.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            this.CustomerInternalContacts.Load = true;
            this.CustomerExternalContacts.Load = true;
            this.CompanyInternalContacts.Load = true;
            this.CompanyExternalContacts.Load = true;
            this.SupportRepresentativeInternalContacts.Load = true;
            this.SupportRepresentativeExternalContacts.Load = true;
            this.Customers.Load = true;
            this.Companies.Load = true;
            this.Attachments.Load = true;
            this.Incidents.Load = true;
            this.Changes.Load = true;
            #region PseudoProperties
            this.BlockedDates.Load = true;
            this.RemainingCount.Load = true;
            this.AdjustedDurationCount.Load = true;
            this.AdjustedUsedCount.Load = true;
            this.AdjustedRemainderValueOne.Load = true;
            this.DurationLabel.Load = true;
            this.WithinHoursOfOperation.Load = true;
            #endregion
        }

        #region LoadSpanProperty LoadSetTrue Methods
        /// <summary>
        /// Calls the two adjusted-count handlers directly rather than setting their flags. The base
        /// inputs get loaded, but AdjustedDurationCount.Load and AdjustedUsedCount.Load keep their
        /// values.
        /// </summary>
        private void RemainingCount_LoadSetTrue()
        {
            this.AdjustedDurationCount_LoadSetTrue();
            this.AdjustedUsedCount_LoadSetTrue();
        }

        /// <summary>
        /// Marks the base fields this pseudo-property depends on.
        /// </summary>
        private void AdjustedDurationCount_LoadSetTrue()
        {
            this.DurationCount.Load = true;
            this.DurationCountType.Load = true;
        }

        private void AdjustedUsedCount_LoadSetTrue()
        {
            this.UsedCount.Load = true;
            this.DurationCountType.Load = true;
        }

        /// <summary>
        /// Needs the contract type and count type as well as the stored value.
        /// </summary>
        private void AdjustedRemainderValueOne_LoadSetTrue()
        {
            this.ReminderValueOne.Load = true;
            this.ContractType.Load = true;
            this.DurationCountType.Load = true;
        }

        /// <summary>
        /// Sets base fields and the two adjusted-count flags. If that raises their handlers,
        /// DurationCount and UsedCount are loaded too. DurationCountType is set true more than
        /// once, which leaves it true.
        /// </summary>
        private void DurationLabel_LoadSetTrue()
        {
            this.ContractType.Load = true;
            this.DurationStart.Load = true;
            this.DurationEnd.Load = true;
            this.DurationCountType.Load = true;
            this.AdjustedDurationCount.Load = true;
            this.AdjustedUsedCount.Load = true;
        }

        /// <summary>
        /// Marks DaysOpen, BlockedDates and the start and end times for all seven days. These are
        /// the same day fields UpdateHoursOfOperationForAudit checks.
        /// </summary>
        private void WithinHoursOfOperation_LoadSetTrue()
        {
            this.DaysOpen.Load = true;
            this.BlockedDates.Load = true;
            this.SundayEndTime.Load = true;
            this.SundayStartTime.Load = true;
            this.MondayEndTime.Load = true;
            this.MondayStartTime.Load = true;
            this.TuesdayEndTime.Load = true;
            this.TuesdayStartTime.Load = true;
            this.WednesdayEndTime.Load = true;
            this.WednesdayStartTime.Load = true;
            this.ThursdayEndTime.Load = true;
            this.ThursdayStartTime.Load = true;
            this.FridayEndTime.Load = true;
            this.FridayStartTime.Load = true;
            this.SaturdayEndTime.Load = true;
            this.SaturdayStartTime.Load = true;
        }
        #endregion

        #region IWorkItemLoadSpan Members

        /// <summary>
        /// Returns a new empty IncidentLoadSpan on every call. It has no instantiating span and is
        /// separate from Incidents, so flags set on it are not kept.
        /// </summary>
        public IncidentLoadSpan AssociatedIncidents
        {
            get
            {
                return new IncidentLoadSpan();
            }
        }

        /// <summary>
        /// The same instance as Customers.
        /// </summary>
        public CustomerLoadSpan Customer
        {
            get
            {
                return this.Customers;
            }
        }

        /// <summary>
        /// Explicit implementation, reachable only through IWorkItemLoadSpan. Each call returns a
        /// new CompanyLoadSpan with loading off, so nothing set on it reaches this span.
        /// </summary>
        CompanyLoadSpan IWorkItemLoadSpan.Company
        {
            get
            {
                return new CompanyLoadSpan(false);
            }
        }
        #endregion

        /// <summary>
        /// Marks HoursOfOperation Dirty when DaysOpen or any day's start or end time is Dirty. For
        /// example, if only TuesdayEndTime is Dirty, HoursOfOperation becomes Dirty. With nothing
        /// dirty, its state is left as it was rather than cleared. Call this once the individual
        /// fields' states are final.
        /// </summary>
        internal void UpdateHoursOfOperationForAudit()
        {
            if (this.DaysOpen.State == LoadSpanState.Dirty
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
        }
    }
}
