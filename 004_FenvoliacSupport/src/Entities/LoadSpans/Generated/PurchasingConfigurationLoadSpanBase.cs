/*
 * Records which fields of a purchasing configuration a load should fetch, and the same choice for
 * its default status, default closed status and default approval cycle. It also tracks a state for
 * each of those members. Seventeen scalar fields each get a LoadSpanProperty, and the three
 * related records each get a nested load span. Every member is created lazily on first read, with
 * this span as owner. Callers set Load flags directly or through LoadAllProperties, clone a span
 * with the copy constructor, or fold another span in with Merge, which widens the flags and hands
 * over states. LoadProperties and IsBaseDirty then summarise all twenty members by OR-ing them.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{

    /// <summary>
    /// Base class for <see cref="PurchasingConfigurationLoadSpan"/>
    /// </summary>
    public abstract class PurchasingConfigurationLoadSpanBase
        : LoadSpanBase
    {

        /// <summary>
        /// These backing fields stay null until their public getter first runs. Inside this class
        /// they are read and written only by those getters, so every other member sees a created
        /// LoadSpanProperty, never null.
        /// </summary>
        private LoadSpanProperty includeCustomerWorkHistory;
        private LoadSpanProperty useCustomFields;
        private LoadSpanProperty customFieldsTabName;
        private LoadSpanProperty whoToNotifyOnInitiated;
        private LoadSpanProperty whoToNotifyOnRequest;
        private LoadSpanProperty whoToNotifyOnRequestApproved;
        private LoadSpanProperty whoToNotifyOnRequestDeclined;
        private LoadSpanProperty whoToNotifyOnFinalApproval;
        private LoadSpanProperty whoToNotifyOnFinalDecline;
        private LoadSpanProperty whoToNotifyOnCommentAdded;
        private LoadSpanProperty whoToNotifyOnCanceled;
        private LoadSpanProperty whoToNotifyOnSubmit;
        private LoadSpanProperty whoToNotifyOnItemsReceived;
        private LoadSpanProperty whoToNotifyOnPurchaseStatusChange;
        private LoadSpanProperty whoToNotifyOnAllItemsReceived;
        private LoadSpanProperty whoToNotifyOnWorkHistoryAdded;
        /// <summary>
        /// Adding a tracked scalar field also needs a line in the copy constructor, in both blocks
        /// of Merge, in LoadAllProperties and in the LoadProperties and IsBaseDirty chains.
        /// Otherwise copies, merges and the summary checks skip it without any error.
        /// </summary>
        private LoadSpanProperty includeWorkHistoryNotes;

        /// <summary>
        /// These nested spans for the related records are also lazy. Besides their getters, only
        /// the copy constructor assigns them, and it fills them with spans built from the source's
        /// nested spans instead of the getter's (false, this) construction.
        /// </summary>
        private PurchaseStatusLoadSpan defaultStatus;
        private PurchaseStatusLoadSpan defaultClosedStatus;
        private ApprovalCycleLoadSpan defaultApprovalCycle;


        /// <summary>
        /// Constructs the load span with the same load properties as the specified load span
        /// </summary>
        /// <param name="loadSpan">The load span to duplicate</param>
        protected PurchasingConfigurationLoadSpanBase(PurchasingConfigurationLoadSpanBase loadSpan)
            : this(false, null)
        {

            // Chaining to this(false, null) means the copy starts with nothing selected and no
            // containing span. The span-level Load flag and then each property's flag are copied
            // over one by one. States are not copied here, so every property of the copy keeps
            // whatever state a new LoadSpanProperty starts in.
            base.Load = loadSpan.Load;
            // Both sides go through the getters. So besides creating the property on this copy,
            // each line also creates it on the source if the source had never read it.
            IncludeCustomerWorkHistory.Load = loadSpan.IncludeCustomerWorkHistory.Load;
            UseCustomFields.Load = loadSpan.UseCustomFields.Load;
            CustomFieldsTabName.Load = loadSpan.CustomFieldsTabName.Load;
            WhoToNotifyOnInitiated.Load = loadSpan.WhoToNotifyOnInitiated.Load;
            WhoToNotifyOnRequest.Load = loadSpan.WhoToNotifyOnRequest.Load;
            WhoToNotifyOnRequestApproved.Load = loadSpan.WhoToNotifyOnRequestApproved.Load;
            WhoToNotifyOnRequestDeclined.Load = loadSpan.WhoToNotifyOnRequestDeclined.Load;
            WhoToNotifyOnFinalApproval.Load = loadSpan.WhoToNotifyOnFinalApproval.Load;
            WhoToNotifyOnFinalDecline.Load = loadSpan.WhoToNotifyOnFinalDecline.Load;
            WhoToNotifyOnCommentAdded.Load = loadSpan.WhoToNotifyOnCommentAdded.Load;
            WhoToNotifyOnCanceled.Load = loadSpan.WhoToNotifyOnCanceled.Load;
            WhoToNotifyOnSubmit.Load = loadSpan.WhoToNotifyOnSubmit.Load;
            WhoToNotifyOnItemsReceived.Load = loadSpan.WhoToNotifyOnItemsReceived.Load;
            WhoToNotifyOnPurchaseStatusChange.Load = loadSpan.WhoToNotifyOnPurchaseStatusChange.Load;
            WhoToNotifyOnAllItemsReceived.Load = loadSpan.WhoToNotifyOnAllItemsReceived.Load;
            WhoToNotifyOnWorkHistoryAdded.Load = loadSpan.WhoToNotifyOnWorkHistoryAdded.Load;
            IncludeWorkHistoryNotes.Load = loadSpan.IncludeWorkHistoryNotes.Load;

            // A nested span is duplicated only when the source marks it for loading. Otherwise the
            // field stays null, and a later read creates an empty span contained by this copy.
            // Reading loadSpan.DefaultStatus here also creates the source's nested span if it did
            // not exist yet.
            if (loadSpan.DefaultStatus.Load)
            {
                // The nested span is built through the nested type's constructor that takes
                // another span of the same type. It does not go through this class's getter, so it
                // is not constructed with (false, this).
                this.defaultStatus = new PurchaseStatusLoadSpan(loadSpan.DefaultStatus);
            }
            // The closed-status span follows the same rule independently. For example, a source
            // that loads DefaultStatus but not DefaultClosedStatus gives a copy with a duplicated
            // DefaultStatus span and a null defaultClosedStatus field.
            if (loadSpan.DefaultClosedStatus.Load)
            {
                this.defaultClosedStatus = new PurchaseStatusLoadSpan(loadSpan.DefaultClosedStatus);
            }
            if (loadSpan.DefaultApprovalCycle.Load)
            {
                this.defaultApprovalCycle = new ApprovalCycleLoadSpan(loadSpan.DefaultApprovalCycle);
            }

        }


        /// <summary>
        /// Constructs the load span
        /// </summary>
        /// <param name="loadAllProperties">Specifies if all properties should be initially loaded</param>
        /// <param name="instantiatingLoadSpan">The load span that will contain this instance, or a null reference (Nothing in Visual Basic) if this instance will not be contained in a load span</param>
        protected PurchasingConfigurationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
            /* No default values */
        }


        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.IncludeCustomerWorkHistory"/> property
        /// </summary>
        public LoadSpanProperty IncludeCustomerWorkHistory
        {
            // On first read this creates the property with this span passed as owner, then returns
            // the same instance on every later read. Each scalar getter below follows the
            // identical pattern for its own field.
            get
            {
                if (this.includeCustomerWorkHistory == null)
                {
                    this.includeCustomerWorkHistory = new LoadSpanProperty(this);
                }

                return this.includeCustomerWorkHistory;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.UseCustomFields"/> property
        /// </summary>
        public LoadSpanProperty UseCustomFields
        {
            get
            {
                if (this.useCustomFields == null)
                {
                    this.useCustomFields = new LoadSpanProperty(this);
                }

                return this.useCustomFields;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.CustomFieldsTabName"/> property
        /// </summary>
        public LoadSpanProperty CustomFieldsTabName
        {
            get
            {
                if (this.customFieldsTabName == null)
                {
                    this.customFieldsTabName = new LoadSpanProperty(this);
                }

                return this.customFieldsTabName;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnInitiated"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnInitiated
        {
            get
            {
                if (this.whoToNotifyOnInitiated == null)
                {
                    this.whoToNotifyOnInitiated = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnInitiated;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnRequest"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnRequest
        {
            get
            {
                if (this.whoToNotifyOnRequest == null)
                {
                    this.whoToNotifyOnRequest = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnRequest;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnRequestApproved"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnRequestApproved
        {
            get
            {
                if (this.whoToNotifyOnRequestApproved == null)
                {
                    this.whoToNotifyOnRequestApproved = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnRequestApproved;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnRequestDeclined"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnRequestDeclined
        {
            get
            {
                if (this.whoToNotifyOnRequestDeclined == null)
                {
                    this.whoToNotifyOnRequestDeclined = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnRequestDeclined;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnFinalApproval"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnFinalApproval
        {
            get
            {
                if (this.whoToNotifyOnFinalApproval == null)
                {
                    this.whoToNotifyOnFinalApproval = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnFinalApproval;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnFinalDecline"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnFinalDecline
        {
            get
            {
                if (this.whoToNotifyOnFinalDecline == null)
                {
                    this.whoToNotifyOnFinalDecline = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnFinalDecline;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnCommentAdded"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnCommentAdded
        {
            get
            {
                if (this.whoToNotifyOnCommentAdded == null)
                {
                    this.whoToNotifyOnCommentAdded = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnCommentAdded;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnCanceled"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnCanceled
        {
            get
            {
                if (this.whoToNotifyOnCanceled == null)
                {
                    this.whoToNotifyOnCanceled = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnCanceled;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnSubmit"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnSubmit
        {
            get
            {
                if (this.whoToNotifyOnSubmit == null)
                {
                    this.whoToNotifyOnSubmit = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnSubmit;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnItemsReceived"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnItemsReceived
        {
            get
            {
                if (this.whoToNotifyOnItemsReceived == null)
                {
                    this.whoToNotifyOnItemsReceived = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnItemsReceived;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnPurchaseStatusChange"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnPurchaseStatusChange
        {
            get
            {
                if (this.whoToNotifyOnPurchaseStatusChange == null)
                {
                    this.whoToNotifyOnPurchaseStatusChange = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnPurchaseStatusChange;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnAllItemsReceived"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnAllItemsReceived
        {
            get
            {
                if (this.whoToNotifyOnAllItemsReceived == null)
                {
                    this.whoToNotifyOnAllItemsReceived = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnAllItemsReceived;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.WhoToNotifyOnWorkHistoryAdded"/> property
        /// </summary>
        public LoadSpanProperty WhoToNotifyOnWorkHistoryAdded
        {
            get
            {
                if (this.whoToNotifyOnWorkHistoryAdded == null)
                {
                    this.whoToNotifyOnWorkHistoryAdded = new LoadSpanProperty(this);
                }

                return this.whoToNotifyOnWorkHistoryAdded;
            }
        }

        /// <summary>
        /// The load span property for the <see cref="PurchasingConfiguration.IncludeWorkHistoryNotes"/> property
        /// </summary>
        public LoadSpanProperty IncludeWorkHistoryNotes
        {
            get
            {
                if (this.includeWorkHistoryNotes == null)
                {
                    this.includeWorkHistoryNotes = new LoadSpanProperty(this);
                }

                return this.includeWorkHistoryNotes;
            }
        }


        /// <summary>
        /// The <see cref="PurchaseStatus"/> <see cref="LoadSpanBase"/> associated with <see cref="PurchasingConfiguration.DefaultStatus"/>
        /// </summary>
        public PurchaseStatusLoadSpan DefaultStatus
        {
            // The copy constructor is the only other writer of this field. When it skipped this
            // span, or no copy was made, the first read builds it here.
            get
            {
                if (this.defaultStatus == null)
                {
                    // Passing false leaves nothing on the nested record selected at first. Passing
                    // this records this span as the containing one, matching the
                    // instantiatingLoadSpan parameter of this class's own constructor.
                    this.defaultStatus = new PurchaseStatusLoadSpan(false, this);
                }

                return this.defaultStatus;
            }
        }

        /// <summary>
        /// The <see cref="PurchaseStatus"/> <see cref="LoadSpanBase"/> associated with <see cref="PurchasingConfiguration.DefaultClosedStatus"/>
        /// </summary>
        public PurchaseStatusLoadSpan DefaultClosedStatus
        {
            get
            {
                if (this.defaultClosedStatus == null)
                {
                    // Built the same way as DefaultStatus but kept as a separate instance, so the
                    // two status selections can differ even though they share a type.
                    this.defaultClosedStatus = new PurchaseStatusLoadSpan(false, this);
                }

                return this.defaultClosedStatus;
            }
        }

        /// <summary>
        /// The <see cref="ApprovalCycle"/> <see cref="LoadSpanBase"/> associated with <see cref="PurchasingConfiguration.DefaultApprovalCycle"/>
        /// </summary>
        public ApprovalCycleLoadSpan DefaultApprovalCycle
        {
            get
            {
                if (this.defaultApprovalCycle == null)
                {
                    this.defaultApprovalCycle = new ApprovalCycleLoadSpan(false, this);
                }

                return this.defaultApprovalCycle;
            }
        }


        /// <summary>
        /// Determines if any of the <see cref="LoadSpanProperty"/> properties should be loaded
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                // ORs the Load flag of each of the seventeen properties and the three nested
                // spans, stopping at the first true. The span's own base Load flag is not part of
                // the check. For example, with only WhoToNotifyOnSubmit.Load set, the chain reads
                // twelve members and returns true. When every flag is false, all twenty are read,
                // and the getters create any that did not exist yet.
                return this.IncludeCustomerWorkHistory.Load || this.UseCustomFields.Load || this.CustomFieldsTabName.Load || this.WhoToNotifyOnInitiated.Load || this.WhoToNotifyOnRequest.Load || this.WhoToNotifyOnRequestApproved.Load || this.WhoToNotifyOnRequestDeclined.Load || this.WhoToNotifyOnFinalApproval.Load || this.WhoToNotifyOnFinalDecline.Load || this.WhoToNotifyOnCommentAdded.Load || this.WhoToNotifyOnCanceled.Load || this.WhoToNotifyOnSubmit.Load || this.WhoToNotifyOnItemsReceived.Load || this.WhoToNotifyOnPurchaseStatusChange.Load || this.WhoToNotifyOnAllItemsReceived.Load || this.WhoToNotifyOnWorkHistoryAdded.Load || this.IncludeWorkHistoryNotes.Load || this.DefaultStatus.Load || this.DefaultClosedStatus.Load || this.DefaultApprovalCycle.Load;
            }
        }

        /// <summary>
        /// Determines if any of the <see cref="LoadSpanProperty"/> properties are dirty
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                // True as soon as any of the twenty members has state LoadSpanState.Dirty,
                // evaluated in the same order as LoadProperties and with the same short-circuit.
                // Reading through the getters creates missing members, so a never-touched property
                // is judged by the state a freshly created one carries.
                return this.IncludeCustomerWorkHistory.State.Equals(LoadSpanState.Dirty) || this.UseCustomFields.State.Equals(LoadSpanState.Dirty) || this.CustomFieldsTabName.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnInitiated.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnRequest.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnRequestApproved.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnRequestDeclined.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnFinalApproval.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnFinalDecline.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnCommentAdded.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnCanceled.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnSubmit.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnItemsReceived.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnPurchaseStatusChange.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnAllItemsReceived.State.Equals(LoadSpanState.Dirty) || this.WhoToNotifyOnWorkHistoryAdded.State.Equals(LoadSpanState.Dirty) || this.IncludeWorkHistoryNotes.State.Equals(LoadSpanState.Dirty) || this.DefaultStatus.State.Equals(LoadSpanState.Dirty) || this.DefaultClosedStatus.State.Equals(LoadSpanState.Dirty) || this.DefaultApprovalCycle.State.Equals(LoadSpanState.Dirty);
            }
        }


        /// <summary>
        /// Overwrites the current load properties and settings to match those in the specified load span
        /// </summary>
        /// <param name="loadSpan">The load span to copy</param>
        internal virtual void Merge(PurchasingConfigurationLoadSpan loadSpan)
        {
            // Load flags are combined with OR, so a merge only ever adds fields to the selection
            // and never removes one. For example, if this span loads only UseCustomFields and the
            // source loads only CustomFieldsTabName, both are loaded afterwards. A field true here
            // and false in the source stays true.
            this.IncludeCustomerWorkHistory.Load = this.IncludeCustomerWorkHistory.Load || loadSpan.IncludeCustomerWorkHistory.Load;
            this.UseCustomFields.Load = this.UseCustomFields.Load || loadSpan.UseCustomFields.Load;
            this.CustomFieldsTabName.Load = this.CustomFieldsTabName.Load || loadSpan.CustomFieldsTabName.Load;
            this.WhoToNotifyOnInitiated.Load = this.WhoToNotifyOnInitiated.Load || loadSpan.WhoToNotifyOnInitiated.Load;
            this.WhoToNotifyOnRequest.Load = this.WhoToNotifyOnRequest.Load || loadSpan.WhoToNotifyOnRequest.Load;
            this.WhoToNotifyOnRequestApproved.Load = this.WhoToNotifyOnRequestApproved.Load || loadSpan.WhoToNotifyOnRequestApproved.Load;
            this.WhoToNotifyOnRequestDeclined.Load = this.WhoToNotifyOnRequestDeclined.Load || loadSpan.WhoToNotifyOnRequestDeclined.Load;
            this.WhoToNotifyOnFinalApproval.Load = this.WhoToNotifyOnFinalApproval.Load || loadSpan.WhoToNotifyOnFinalApproval.Load;
            this.WhoToNotifyOnFinalDecline.Load = this.WhoToNotifyOnFinalDecline.Load || loadSpan.WhoToNotifyOnFinalDecline.Load;
            this.WhoToNotifyOnCommentAdded.Load = this.WhoToNotifyOnCommentAdded.Load || loadSpan.WhoToNotifyOnCommentAdded.Load;
            this.WhoToNotifyOnCanceled.Load = this.WhoToNotifyOnCanceled.Load || loadSpan.WhoToNotifyOnCanceled.Load;
            this.WhoToNotifyOnSubmit.Load = this.WhoToNotifyOnSubmit.Load || loadSpan.WhoToNotifyOnSubmit.Load;
            this.WhoToNotifyOnItemsReceived.Load = this.WhoToNotifyOnItemsReceived.Load || loadSpan.WhoToNotifyOnItemsReceived.Load;
            this.WhoToNotifyOnPurchaseStatusChange.Load = this.WhoToNotifyOnPurchaseStatusChange.Load || loadSpan.WhoToNotifyOnPurchaseStatusChange.Load;
            this.WhoToNotifyOnAllItemsReceived.Load = this.WhoToNotifyOnAllItemsReceived.Load || loadSpan.WhoToNotifyOnAllItemsReceived.Load;
            this.WhoToNotifyOnWorkHistoryAdded.Load = this.WhoToNotifyOnWorkHistoryAdded.Load || loadSpan.WhoToNotifyOnWorkHistoryAdded.Load;
            // All merged flags are written through the getters. So any property that neither span
            // had touched yet now exists on both this span and the source.
            this.IncludeWorkHistoryNotes.Load = this.IncludeWorkHistoryNotes.Load || loadSpan.IncludeWorkHistoryNotes.Load;

            // A nested span is merged only when the source loads it. If the source does not, this
            // span's nested selection is left exactly as it was, including any fields it already
            // loads. How the nested members combine is decided by the nested type's own Merge.
            if (loadSpan.DefaultStatus.Load)
            {
                this.DefaultStatus.Merge(loadSpan.DefaultStatus);
            }
            if (loadSpan.DefaultClosedStatus.Load)
            {
                this.DefaultClosedStatus.Merge(loadSpan.DefaultClosedStatus);
            }
            if (loadSpan.DefaultApprovalCycle.Load)
            {
                this.DefaultApprovalCycle.Merge(loadSpan.DefaultApprovalCycle);
            }

            // Unlike the flags, states are not combined. Each of the twenty members is handed the
            // source's state through SetState, whether or not its Load flag changed above, so
            // after a merge IsBaseDirty reads states that came from the source.
            this.IncludeCustomerWorkHistory.SetState(loadSpan.IncludeCustomerWorkHistory.State);
            this.UseCustomFields.SetState(loadSpan.UseCustomFields.State);
            this.CustomFieldsTabName.SetState(loadSpan.CustomFieldsTabName.State);
            this.WhoToNotifyOnInitiated.SetState(loadSpan.WhoToNotifyOnInitiated.State);
            this.WhoToNotifyOnRequest.SetState(loadSpan.WhoToNotifyOnRequest.State);
            this.WhoToNotifyOnRequestApproved.SetState(loadSpan.WhoToNotifyOnRequestApproved.State);
            this.WhoToNotifyOnRequestDeclined.SetState(loadSpan.WhoToNotifyOnRequestDeclined.State);
            this.WhoToNotifyOnFinalApproval.SetState(loadSpan.WhoToNotifyOnFinalApproval.State);
            this.WhoToNotifyOnFinalDecline.SetState(loadSpan.WhoToNotifyOnFinalDecline.State);
            this.WhoToNotifyOnCommentAdded.SetState(loadSpan.WhoToNotifyOnCommentAdded.State);
            this.WhoToNotifyOnCanceled.SetState(loadSpan.WhoToNotifyOnCanceled.State);
            this.WhoToNotifyOnSubmit.SetState(loadSpan.WhoToNotifyOnSubmit.State);
            this.WhoToNotifyOnItemsReceived.SetState(loadSpan.WhoToNotifyOnItemsReceived.State);
            this.WhoToNotifyOnPurchaseStatusChange.SetState(loadSpan.WhoToNotifyOnPurchaseStatusChange.State);
            this.WhoToNotifyOnAllItemsReceived.SetState(loadSpan.WhoToNotifyOnAllItemsReceived.State);
            this.WhoToNotifyOnWorkHistoryAdded.SetState(loadSpan.WhoToNotifyOnWorkHistoryAdded.State);
            this.IncludeWorkHistoryNotes.SetState(loadSpan.IncludeWorkHistoryNotes.State);
            // The nested spans receive the source's state even when their contents were not merged
            // above. Because the getters create them on demand, all three nested spans exist on
            // both this span and the source once Merge returns.
            this.DefaultStatus.SetState(loadSpan.DefaultStatus.State);
            this.DefaultClosedStatus.SetState(loadSpan.DefaultClosedStatus.State);
            this.DefaultApprovalCycle.SetState(loadSpan.DefaultApprovalCycle.State);
        }

        /// <summary>
        /// Sets all loading properties to load
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only Load flags change here. No State is touched, and the span's own base Load flag
            // is not assigned.
            this.IncludeCustomerWorkHistory.Load = true;
            this.UseCustomFields.Load = true;
            this.CustomFieldsTabName.Load = true;
            this.WhoToNotifyOnInitiated.Load = true;
            this.WhoToNotifyOnRequest.Load = true;
            this.WhoToNotifyOnRequestApproved.Load = true;
            this.WhoToNotifyOnRequestDeclined.Load = true;
            this.WhoToNotifyOnFinalApproval.Load = true;
            this.WhoToNotifyOnFinalDecline.Load = true;
            this.WhoToNotifyOnCommentAdded.Load = true;
            this.WhoToNotifyOnCanceled.Load = true;
            this.WhoToNotifyOnSubmit.Load = true;
            this.WhoToNotifyOnItemsReceived.Load = true;
            this.WhoToNotifyOnPurchaseStatusChange.Load = true;
            this.WhoToNotifyOnAllItemsReceived.Load = true;
            this.WhoToNotifyOnWorkHistoryAdded.Load = true;
            this.IncludeWorkHistoryNotes.Load = true;
            // For the nested spans this sets only their own Load flag. That is the same flag the
            // copy constructor and Merge test before duplicating or merging a nested span, so
            // after this call both will act on all three.
            this.DefaultStatus.Load = true;
            this.DefaultClosedStatus.Load = true;
            this.DefaultApprovalCycle.Load = true;
        }

    }

}
