/*
 * Describes which Incident data a query should fetch. It adds lazily created child spans for
 * related records, from parent and child incidents to four kinds of timeline events, plus flags
 * for escalation event, change message and pending approval, to the generated base span. Each
 * getter builds its child on first read, with this span as the instantiating span. EffectiveSla
 * and IsPendingApproval hook LoadSetTrue so that requesting them also switches on the base fields
 * they rely on. The copy constructor, Merge, LoadAllProperties, LoadProperties and IsDirty walk
 * the same 22 children, so a new child must be added to all five.
 */
using System;
using System.Linq;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// A LoadSpan is a way to specify which properties on an Entity that will
    /// be retreived from the database.  An alternative to loading all properties
    /// for an entity, LoadSpans allow for a subset of properties to be retrieved
    /// on a per-entity basis.
    /// </summary>
    public class IncidentLoadSpan : Generated.IncidentLoadSpanBase, IWorkItemLoadSpan
    {
        /// <summary>
        /// Parent and ImmediateChildren are spans of this same type, so selections can reach up and
        /// down the incident tree to any depth. Each level exists only once its getter has been
        /// read.
        /// </summary>
        private IncidentLoadSpan parent;
        private IncidentLoadSpan immediateChildren;
        /// <summary>
        /// Like every child field here, this is null until first read; the getter then creates an
        /// empty span with this span as its instantiator.
        /// </summary>
        private ServiceLevelAgreementLoadSpan effectiveSla;
        private CustomerLoadSpan otherCustomersToNotify;
        private SupportRepresentativeLoadSpan otherRepsToNotify;
        private ServiceLevelAgreementMatrixLoadSpan allSlaMatrices;
        private LoadSpanProperty escalationEvent;
        private LoadSpanProperty changeMessage;
        private ScheduleLoadSpan schedule;
        private AssetLoadSpan assets;
        private ProblemLoadSpan relatedProblem;
        private ChangeLoadSpan associatedChanges;
        private PurchaseLoadSpan associatedPurchases;
        private IncidentAttachmentLoadSpan attachments;
        private CustomFieldValueLoadSpan customFields;
        private IncidentWorkflowGroupLoadSpan incidentWorkflowGroups;
        private ConfigurationItemLoadSpan associatedConfigurationItems;
        private PriorityTimelineEventLoadSpan priorityTimelineEvents;
        private CategoryTimelineEventLoadSpan categoryTimelineEvents;
        private StatusTimelineEventLoadSpan statusTimelineEvents;
        private AssigneeTimelineEventLoadSpan assigneeTimelineEvents;
        private LoadSpanProperty _isPendingApproval;


        /// <summary>
        /// This constructor instantiates the LoadSpan with all properties not selected.
        /// </summary>
        public IncidentLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Pass in true to load all available properties - false to load none
        /// </summary>
        public IncidentLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        // An object must be instantiated using one of the LoadSpans on the Entity (via Entity.LoadSpan.<LoadSpan>).
        // The constructor is internal on the assumption that it will never be necessary to replace one provided by
        // the Framework.
        internal IncidentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Deep copy: each child requested in the source is rebuilt through its own copy
        /// constructor, and Parent and ImmediateChildren recurse into this same constructor.
        /// Unrequested children stay null and come back empty from the getter on first access. A
        /// source requesting only Schedule yields a copy whose other child fields are all null.
        /// Reading the source's Load goes through its getters, so any child missing on the source
        /// is created there as a side effect.
        /// </summary>
        internal IncidentLoadSpan(IncidentLoadSpan loadSpan)
            : base(loadSpan)
        {
            // A requested Parent is copied through this constructor, so a chain of requested
            // parents is copied level by level. The chain stops at the first level whose Parent is
            // not requested.
            if (loadSpan.Parent.Load)
                this.parent = new IncidentLoadSpan(loadSpan.Parent);
            if (loadSpan.ImmediateChildren.Load)
                this.immediateChildren = new IncidentLoadSpan(loadSpan.ImmediateChildren);
            if (loadSpan.EffectiveSla.Load)
                this.effectiveSla = new ServiceLevelAgreementLoadSpan(loadSpan.EffectiveSla);
            if (loadSpan.OtherCustomersToNotify.Load)
                this.otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
            if (loadSpan.OtherRepsToNotify.Load)
                this.otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
            if (loadSpan.AllSlaMatrices.Load)
                this.allSlaMatrices = new ServiceLevelAgreementMatrixLoadSpan(loadSpan.AllSlaMatrices);
            if (loadSpan.Schedule.Load)
                this.schedule = new ScheduleLoadSpan(loadSpan.Schedule);
            if (loadSpan.Assets.Load)
                this.assets = new AssetLoadSpan(loadSpan.Assets);
            if (loadSpan.RelatedProblem.Load)
                this.relatedProblem = new ProblemLoadSpan(loadSpan.RelatedProblem);
            if (loadSpan.AssociatedChanges.Load)
                this.associatedChanges = new ChangeLoadSpan(loadSpan.AssociatedChanges);
            if (loadSpan.AssociatedPurchases.Load)
                this.associatedPurchases = new PurchaseLoadSpan(loadSpan.AssociatedPurchases);
            if (loadSpan.Attachments.Load)
                this.attachments = new IncidentAttachmentLoadSpan(loadSpan.Attachments);
            if (loadSpan.CustomFields.Load)
                this.customFields = new CustomFieldValueLoadSpan(loadSpan.CustomFields);
            if (loadSpan.IncidentWorkflowGroups.Load)
                this.incidentWorkflowGroups = new IncidentWorkflowGroupLoadSpan(loadSpan.IncidentWorkflowGroups);
            if (loadSpan.AssociatedConfigurationItems.Load)
                this.associatedConfigurationItems = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItems);
            if (loadSpan.PriorityTimelineEvents.Load)
                this.priorityTimelineEvents = new PriorityTimelineEventLoadSpan(loadSpan.PriorityTimelineEvents);
            if (loadSpan.CategoryTimelineEvents.Load)
                this.categoryTimelineEvents = new CategoryTimelineEventLoadSpan(loadSpan.CategoryTimelineEvents);
            if (loadSpan.StatusTimelineEvents.Load)
                this.statusTimelineEvents = new StatusTimelineEventLoadSpan(loadSpan.StatusTimelineEvents);
            if (loadSpan.AssigneeTimelineEvents.Load)
                this.assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(loadSpan.AssigneeTimelineEvents);
            // The three plain flags are not copied as objects; only their Load values are set, on
            // fresh properties made by this span's getters.
            this.EscalationEvent.Load = loadSpan.EscalationEvent.Load;
            this.ChangeMessage.Load = loadSpan.ChangeMessage.Load;
            this.IsPendingApproval.Load = loadSpan.IsPendingApproval.Load;

        }

        /// <summary>
        /// Lazy getter: the child is created with Load false and this span as instantiator. Reading
        /// it, even only to test Load, leaves the child in place.
        /// </summary>
        public IncidentLoadSpan Parent
        {
            get
            {
                if (this.parent == null)
                    this.parent = new IncidentLoadSpan(false, this);

                return this.parent;
            }
        }

        public IncidentLoadSpan ImmediateChildren
        {
            get
            {
                if (this.immediateChildren == null)
                    this.immediateChildren = new IncidentLoadSpan(false, this);

                return this.immediateChildren;
            }
        }

        /// <summary>
        /// Unlike most getters here, this one subscribes a handler when it creates the child.
        /// Requesting the effective SLA therefore also requests the SLA of the company, customer,
        /// template and category spans.
        /// </summary>
        public ServiceLevelAgreementLoadSpan EffectiveSla
        {
            get
            {
                if (this.effectiveSla == null)
                {
                    this.effectiveSla = new ServiceLevelAgreementLoadSpan(false, this);
                    // The subscription happens only at creation, so the handler is attached once
                    // per span however often the getter is read.
                    this.effectiveSla.LoadSetTrue += this.EffectiveSla_LoadSetTrue;  
                }

                return this.effectiveSla;
            }
        }

        public CustomerLoadSpan OtherCustomersToNotify
        {
            get
            {
                if (this.otherCustomersToNotify == null)
                    this.otherCustomersToNotify = new CustomerLoadSpan(false, this);

                return this.otherCustomersToNotify;
            }
        }

        public SupportRepresentativeLoadSpan OtherRepsToNotify
        {
            get
            {
                if (this.otherRepsToNotify == null)
                    this.otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);

                return this.otherRepsToNotify;
            }
        }

        public AssetLoadSpan Assets
        {
            get
            {
                if (this.assets == null)
                    this.assets = new AssetLoadSpan(false, this);
                
                return this.assets;
            }
        }

        public ServiceLevelAgreementMatrixLoadSpan AllSlaMatrices
        {
            get
            {
                if (this.allSlaMatrices == null)
                    this.allSlaMatrices = new ServiceLevelAgreementMatrixLoadSpan(false, this);

                return this.allSlaMatrices;
            }
        }

        public ScheduleLoadSpan Schedule
        {
            get
            {
                if (schedule == null)
                    schedule = new ScheduleLoadSpan(false, this);

                return schedule;
            }
        }

        public LoadSpanProperty EscalationEvent
        {
            get
            {
                if (this.escalationEvent == null)
                    this.escalationEvent = new LoadSpanProperty(this);

                return this.escalationEvent;
            }
        }

        public LoadSpanProperty ChangeMessage
        {
            get
            {
                if (this.changeMessage == null)
                    this.changeMessage = new LoadSpanProperty(this);

                return this.changeMessage;
            }
        }

        /// <summary>
        /// Requesting pending approval also requests CurrentApprovalWorkflowGuid.
        /// </summary>
        public LoadSpanProperty IsPendingApproval
        {
            get
            {
                if (this._isPendingApproval == null)
                {
                    this._isPendingApproval = new LoadSpanProperty(this);
                    // Attached only on first creation, like the EffectiveSla handler, so it is
                    // never subscribed twice.
                    this._isPendingApproval.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(IsPendingApproval_LoadSetTrue);
                }

                return this._isPendingApproval;
            }
        }

        public ProblemLoadSpan RelatedProblem
        {
            get
            {
                if (this.relatedProblem == null)
                    this.relatedProblem = new ProblemLoadSpan(false, this);

                return this.relatedProblem;
            }
        }

        public ChangeLoadSpan AssociatedChanges
        {
            get
            {
                if (this.associatedChanges == null)
                    this.associatedChanges = new ChangeLoadSpan(false, this);

                return this.associatedChanges;
            }
        }

        public PurchaseLoadSpan AssociatedPurchases
        {
            get
            {
                if (this.associatedPurchases == null)
                    this.associatedPurchases = new PurchaseLoadSpan(false, this);

                return this.associatedPurchases;
            }
        }

        public IncidentAttachmentLoadSpan Attachments
        {
            get
            {
                if (this.attachments == null)
                    this.attachments = new IncidentAttachmentLoadSpan(false, this);

                return this.attachments;
            }
        }

        public CustomFieldValueLoadSpan CustomFields
        {
            get
            {
                if (this.customFields == null)
                    this.customFields = new CustomFieldValueLoadSpan(false, this);

                return this.customFields;
            }
        }

        public IncidentWorkflowGroupLoadSpan IncidentWorkflowGroups
        {
            get
            {
                if (this.incidentWorkflowGroups == null)
                    this.incidentWorkflowGroups = new IncidentWorkflowGroupLoadSpan(false, this);

                return this.incidentWorkflowGroups;
            }
        }

        /// <summary>
        /// The remaining getters use the same create-on-first-read pattern with no LoadSetTrue
        /// handler, so requesting them switches on nothing else.
        /// </summary>
        public ConfigurationItemLoadSpan AssociatedConfigurationItems
        {
            get
            {
                if (this.associatedConfigurationItems == null)
                {
                    this.associatedConfigurationItems = new ConfigurationItemLoadSpan(false, this);
                }

                return this.associatedConfigurationItems;
            }
        }

        /// <summary>
        /// The four timeline-event spans are created lazily like the other children. They take part
        /// in copying, merging, LoadAllProperties, LoadProperties and IsDirty.
        /// </summary>
        public PriorityTimelineEventLoadSpan PriorityTimelineEvents
        {
            get {
                if (priorityTimelineEvents == null)
                {
                    priorityTimelineEvents = new PriorityTimelineEventLoadSpan(false, this);
                }

                return priorityTimelineEvents;
            }
        }

        public CategoryTimelineEventLoadSpan CategoryTimelineEvents
        {
            get
            {
                if (categoryTimelineEvents == null)
                {
                    categoryTimelineEvents = new CategoryTimelineEventLoadSpan(false, this);
                }

                return categoryTimelineEvents;
            }
        }

        public StatusTimelineEventLoadSpan StatusTimelineEvents
        {
            get
            {
                if (statusTimelineEvents == null)
                {
                    statusTimelineEvents = new StatusTimelineEventLoadSpan(false, this);
                }

                return statusTimelineEvents;
            }
        }

        public AssigneeTimelineEventLoadSpan AssigneeTimelineEvents
        {
            get
            {
                if (assigneeTimelineEvents == null)
                {
                    assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(false, this);
                }

                return assigneeTimelineEvents;
            }
        }

        /// <summary>
        /// Provides access to the relevant audit fields in IncidentLoadSpan as a ServiceContractLoadSpan
        /// </summary>
        public ServiceContractLoadSpan ServiceContractAudit
        {
            // No separate span is kept for this property; it hands back whatever the generated
            // ServiceContract property returns.
            get
            {
                return this.ServiceContract;
            }
        }

        /// <summary>
        /// True when the base flags or any child is requested. Evaluation stops at the first true
        /// term, and each getter read before that creates its child if absent. When the base
        /// returns false and no child is requested, all 22 getters run and every child ends up
        /// created.
        /// </summary>
        internal override bool LoadProperties { get { 
            return base.LoadProperties 
                || this.Parent.Load 
                || this.ImmediateChildren.Load 
                || this.EffectiveSla.Load 
                || this.OtherCustomersToNotify.Load 
                || this.OtherRepsToNotify.Load 
                || this.AllSlaMatrices.Load 
                || this.EscalationEvent.Load 
                || this.ChangeMessage.Load 
                || this.Schedule.Load 
                || this.IsPendingApproval.Load 
                || this.Assets.Load 
                || this.RelatedProblem.Load 
                || this.AssociatedChanges.Load 
                || this.Attachments.Load 
                || this.AssociatedPurchases.Load 
                || this.CustomFields.Load 
                || this.IncidentWorkflowGroups.Load 
                || this.AssociatedConfigurationItems.Load 
                || this.PriorityTimelineEvents.Load 
                || this.CategoryTimelineEvents.Load 
                || this.StatusTimelineEvents.Load
                || this.AssigneeTimelineEvents.Load;
        }
        }

        /// <summary>
        /// Same walk over the same 22 children as LoadProperties, but it tests State against
        /// LoadSpanState.Dirty instead of Load. IsBaseDirty here is the generated base's member and
        /// is checked first.
        /// </summary>
        public bool IsDirty { 
            get { 
                return base.IsBaseDirty 
                    || this.Parent.State.Equals(LoadSpanState.Dirty) 
                    || this.ImmediateChildren.State.Equals(LoadSpanState.Dirty) 
                    || this.EffectiveSla.State.Equals(LoadSpanState.Dirty) 
                    || this.OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty) 
                    || this.OtherRepsToNotify.State.Equals(LoadSpanState.Dirty) 
                    || this.AllSlaMatrices.State.Equals(LoadSpanState.Dirty) 
                    || this.EscalationEvent.State.Equals(LoadSpanState.Dirty) 
                    || this.ChangeMessage.State.Equals(LoadSpanState.Dirty) 
                    || this.Schedule.State.Equals(LoadSpanState.Dirty) 
                    || this.IsPendingApproval.State.Equals(LoadSpanState.Dirty) 
                    || this.Assets.State.Equals(LoadSpanState.Dirty) 
                    || this.RelatedProblem.State.Equals(LoadSpanState.Dirty) 
                    || this.AssociatedChanges.State.Equals(LoadSpanState.Dirty) 
                    || this.Attachments.State.Equals(LoadSpanState.Dirty) 
                    || this.AssociatedPurchases.State.Equals(LoadSpanState.Dirty) 
                    || this.CustomFields.State.Equals(LoadSpanState.Dirty) 
                    || this.IncidentWorkflowGroups.State.Equals(LoadSpanState.Dirty) 
                    || this.AssociatedConfigurationItems.State.Equals(LoadSpanState.Dirty) 
                    || this.PriorityTimelineEvents.State.Equals(LoadSpanState.Dirty) 
                    || this.CategoryTimelineEvents.State.Equals(LoadSpanState.Dirty) 
                    || this.StatusTimelineEvents.State.Equals(LoadSpanState.Dirty)
                    || this.AssigneeTimelineEvents.State.Equals(LoadSpanState.Dirty) 
                    ; } }

        private bool IsBaseDirty { get { return true; } }

        //This will copy,clone and merge all the passed in LoadSpan properties that are not Dirty into this instance.
        internal override void Merge(IncidentLoadSpan loadSpan)
        {
            // The base fields merge first. Then each child requested in the source is merged
            // recursively into this span's child, which the getter creates if absent. Children the
            // source does not request are skipped, so this span's own selections under them stay
            // as they were.
            base.Merge(loadSpan);

            // For example, when the source requests Parent, its Parent selections are merged into
            // this span's Parent through the same Merge method, one level down. The recursion
            // continues wherever the source's Parent also requests its own Parent.
            if (loadSpan.Parent.Load)
                this.Parent.Merge(loadSpan.Parent);
            if (loadSpan.ImmediateChildren.Load)
                this.ImmediateChildren.Merge(loadSpan.ImmediateChildren);
            if (loadSpan.EffectiveSla.Load)
                this.EffectiveSla.Merge(loadSpan.EffectiveSla);
            if (loadSpan.OtherCustomersToNotify.Load)
                this.OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
            if (loadSpan.OtherRepsToNotify.Load)
                this.OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
            if (loadSpan.AllSlaMatrices.Load)
                this.AllSlaMatrices.Merge(loadSpan.AllSlaMatrices);
            if (loadSpan.Schedule.Load)
                this.Schedule.Merge(loadSpan.Schedule);
            if(loadSpan.Assets.Load)
                this.Assets.Merge(loadSpan.Assets);
            if (loadSpan.RelatedProblem.Load)
                this.RelatedProblem.Merge(loadSpan.RelatedProblem);
            if (loadSpan.AssociatedChanges.Load)
                this.AssociatedChanges.Merge(loadSpan.AssociatedChanges);
            if (loadSpan.AssociatedPurchases.Load)
                this.AssociatedPurchases.Merge(loadSpan.AssociatedPurchases);
            if (loadSpan.Attachments.Load)
                this.Attachments.Merge(loadSpan.Attachments);
            if (loadSpan.CustomFields.Load)
                this.CustomFields.Merge(loadSpan.CustomFields);
            if (loadSpan.IncidentWorkflowGroups.Load)
                this.IncidentWorkflowGroups.Merge(loadSpan.IncidentWorkflowGroups);
            if (loadSpan.AssociatedConfigurationItems.Load)
                this.AssociatedConfigurationItems.Merge(loadSpan.AssociatedConfigurationItems);
            if (loadSpan.PriorityTimelineEvents.Load)
                this.PriorityTimelineEvents.Merge(loadSpan.PriorityTimelineEvents);
            if (loadSpan.CategoryTimelineEvents.Load)
                this.CategoryTimelineEvents.Merge(loadSpan.CategoryTimelineEvents);
            if (loadSpan.StatusTimelineEvents.Load)
                this.StatusTimelineEvents.Merge(loadSpan.StatusTimelineEvents);
            if (loadSpan.AssigneeTimelineEvents.Load)
                this.AssigneeTimelineEvents.Merge(loadSpan.AssigneeTimelineEvents);

            // The three plain flags are ORed, so merging only widens the selection: false here and
            // true in the source gives true, and true here stays true whatever the source holds.
            this.EscalationEvent.Load = this.EscalationEvent.Load || loadSpan.EscalationEvent.Load;
            this.ChangeMessage.Load = this.ChangeMessage.Load || loadSpan.ChangeMessage.Load;
            this.IsPendingApproval.Load = this.IsPendingApproval.Load || loadSpan.IsPendingApproval.Load;

            // Every child, requested in the source or not, is then given the source's state. These
            // calls follow all the merges above.
            this.Parent.SetState(loadSpan.Parent.State);
            this.ImmediateChildren.SetState(loadSpan.ImmediateChildren.State);
            this.EffectiveSla.SetState(loadSpan.EffectiveSla.State);
            this.OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
            this.OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
            this.AllSlaMatrices.SetState(loadSpan.AllSlaMatrices.State);
            this.Schedule.SetState(loadSpan.Schedule.State);
            this.EscalationEvent.SetState(loadSpan.EscalationEvent.State);
            this.ChangeMessage.SetState(loadSpan.ChangeMessage.State);
            this.IsPendingApproval.SetState(loadSpan.IsPendingApproval.State);
            this.Assets.SetState(loadSpan.Assets.State);
            this.RelatedProblem.SetState(loadSpan.RelatedProblem.State);
            this.AssociatedChanges.SetState(loadSpan.AssociatedChanges.State);
            this.AssociatedPurchases.SetState(loadSpan.AssociatedPurchases.State);
            this.Attachments.SetState(loadSpan.Attachments.State);
            this.CustomFields.SetState(loadSpan.CustomFields.State);
            this.IncidentWorkflowGroups.SetState(loadSpan.IncidentWorkflowGroups.State);
            this.AssociatedConfigurationItems.SetState(loadSpan.AssociatedConfigurationItems.State);
            this.PriorityTimelineEvents.SetState(loadSpan.PriorityTimelineEvents.State);
            this.CategoryTimelineEvents.SetState(loadSpan.CategoryTimelineEvents.State);
            this.StatusTimelineEvents.SetState(loadSpan.StatusTimelineEvents.State);
            this.AssigneeTimelineEvents.SetState(loadSpan.AssigneeTimelineEvents.State);
        }

        /// <summary>
        /// Loads all properties for the entity
        /// </summary>
        public override void LoadAllProperties()
        {
            // Sets the base flags first, then all 22 children in this class. Each assignment goes
            // through a getter, so missing children are created, with the EffectiveSla and
            // IsPendingApproval handlers already attached.
            base.LoadAllProperties();
            // Parent and ImmediateChildren only get their own Load set here; the call does not go
            // on to their inner children.
            this.Parent.Load = true;
            this.ImmediateChildren.Load = true;
            this.EffectiveSla.Load = true;
            this.OtherCustomersToNotify.Load = true;
            this.OtherRepsToNotify.Load = true;
            this.AllSlaMatrices.Load = true;
            this.Schedule.Load = true;
            this.EscalationEvent.Load = true;
            this.ChangeMessage.Load = true;
            this.IsPendingApproval.Load = true;
            this.Assets.Load = true;
            this.RelatedProblem.Load = true;
            this.AssociatedChanges.Load = true;
            this.AssociatedPurchases.Load = true;
            this.Attachments.Load = true;
            this.CustomFields.Load = true;
            this.IncidentWorkflowGroups.Load = true;
            this.AssociatedConfigurationItems.Load = true;
            this.PriorityTimelineEvents.Load = true;
            this.CategoryTimelineEvents.Load = true;
            this.StatusTimelineEvents.Load = true;
            this.AssigneeTimelineEvents.Load = true;
        }

        /// <summary>
        /// Handler for EffectiveSla's LoadSetTrue. It switches on the ServiceLevelAgreement span
        /// under the Company, Customer, Template and Category spans from the generated base, so all
        /// four are fetched alongside the effective SLA.
        /// </summary>
        void EffectiveSla_LoadSetTrue()
        {
            this.Company.ServiceLevelAgreement.Load = true;
            this.Customer.ServiceLevelAgreement.Load = true;                        
            Template.ServiceLevelAgreement.Load = true;
            this.Category.ServiceLevelAgreement.Load = true;
        }
        /// <summary>
        /// Handler for IsPendingApproval's LoadSetTrue; CurrentApprovalWorkflowGuid is a property
        /// of the generated base.
        /// </summary>
        void IsPendingApproval_LoadSetTrue()
        {
            this.CurrentApprovalWorkflowGuid.Load = true;
        }
        #region IWorkItemLoadSpan Members

        /// <summary>
        /// Each read returns a new IncidentLoadSpan that is neither cached nor linked to this one.
        /// Settings made on the result are not kept by this span and are not seen by
        /// LoadProperties, Merge or IsDirty.
        /// </summary>
        IncidentLoadSpan IWorkItemLoadSpan.AssociatedIncidents
        {
            // since AssociatedIncidents returns itself, just instantiate another one for the stub.
            get { return new IncidentLoadSpan(false); }
        }

        #endregion
    }
}
