/*
 * Describes which related data of a change should be fetched: a tree of child load spans, one per
 * association, plus an IsPendingApproval flag, layered over the generated base span. Each child is
 * built on first access with nothing selected and this span as its parent, so callers opt in by
 * setting Load on the children they need. The copy constructor, Merge, LoadProperties, IsDirty and
 * LoadAllProperties each walk these children and use the base for its own members. Two members
 * carry LoadSetTrue handlers that also select the base members their values come from.
 */
using System;
using System.Linq;
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ChangeLoadSpan : Generated.ChangeLoadSpanBase, IWorkItemLoadSpan
    {
        /// <summary>
        /// Backing fields for the child spans; each stays null until its getter or the copy
        /// constructor creates it, so an association nobody asks about is never allocated.
        /// </summary>
        private ChangeAttachmentLoadSpan attachments;
        private AssetLoadSpan assets;
        private CustomerLoadSpan otherCustomersToNotify;
        private SupportRepresentativeLoadSpan otherRepsToNotify;
        private IncidentLoadSpan associatedIncidents;
        private ProblemLoadSpan associatedProblems;
        private PurchaseLoadSpan associatedPurchases;
        private ServiceLevelAgreementLoadSpan effectiveSla;
        private ChangeWorkflowGroupLoadSpan changeWorkflowGroups;
        private ChangeScheduleLoadSpan schedule;
        private ConfigurationItemLoadSpan associatedConfigurationItems;
        /// <summary>
        /// Same type as the enclosing span; because it is created only on first access,
        /// constructing a ChangeLoadSpan never recurses into another one.
        /// </summary>
        private ChangeLoadSpan associatedChanges;
        private PriorityTimelineEventLoadSpan priorityTimelineEvents;
        private CategoryTimelineEventLoadSpan categoryTimelineEvents;
        private StatusTimelineEventLoadSpan statusTimelineEvents;
        private AssigneeTimelineEventLoadSpan assigneeTimelineEvents;
        private CustomFieldValueLoadSpan customFields;

        /// <summary>
        /// Backing field for IsPendingApproval, a plain property flag rather than a child span; it
        /// is created on first access with its handler attached.
        /// </summary>
        private LoadSpanProperty _isPendingApproval;

        /// <summary>
        /// Public roots have no parent span; the second overload passes its flag to the base, which
        /// decides what that selects.
        /// </summary>
        public ChangeLoadSpan() : this(false, null) { }
        public ChangeLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        /// <summary>
        /// Used when a parent creates this span as one of its children, so the base receives the
        /// parent reference.
        /// </summary>
        internal ChangeLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Deep copy: only children the source marks for loading are cloned, each through its own
        /// copy constructor, so the copy's tree has the same selected branches built from new child
        /// objects. Unselected children stay null here and are rebuilt empty on first access.
        /// Reading the source's getters creates any of its missing children as a side effect.
        /// </summary>
        internal ChangeLoadSpan(ChangeLoadSpan loadSpan) : base(loadSpan)
        {
            if (loadSpan.Attachments.Load) { attachments = new ChangeAttachmentLoadSpan(loadSpan.Attachments); }
            if (loadSpan.Assets.Load) { assets = new AssetLoadSpan(loadSpan.Assets); }
            if (loadSpan.OtherCustomersToNotify.Load) { otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify); }
            if (loadSpan.OtherRepsToNotify.Load) { otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify); }
            if (loadSpan.AssociatedIncidents.Load) { associatedIncidents = new IncidentLoadSpan(loadSpan.AssociatedIncidents); }
            if (loadSpan.AssociatedPurchases.Load) { associatedPurchases = new PurchaseLoadSpan(loadSpan.AssociatedPurchases); }
            if (loadSpan.EffectiveSla.Load) { effectiveSla = new ServiceLevelAgreementLoadSpan(loadSpan.EffectiveSla); }
            if (loadSpan.AssociatedProblems.Load) { associatedProblems = new ProblemLoadSpan(loadSpan.AssociatedProblems); }
            if (loadSpan.ChangeWorkflowGroups.Load) { changeWorkflowGroups = new ChangeWorkflowGroupLoadSpan(loadSpan.ChangeWorkflowGroups); }
            if (loadSpan.Schedule.Load) { schedule = new ChangeScheduleLoadSpan(loadSpan.Schedule); }
            if (loadSpan.AssociatedConfigurationItems.Load) { associatedConfigurationItems = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItems); }
            // Recursion stops where the source's nested AssociatedChanges is not selected, so the
            // copy is only as deep as the source's selected tree.
            if (loadSpan.AssociatedChanges.Load) { associatedChanges = new ChangeLoadSpan(loadSpan.AssociatedChanges); }
            if (loadSpan.PriorityTimelineEvents.Load) { priorityTimelineEvents = new PriorityTimelineEventLoadSpan(loadSpan.PriorityTimelineEvents); }
            if (loadSpan.CategoryTimelineEvents.Load) { categoryTimelineEvents = new CategoryTimelineEventLoadSpan(loadSpan.CategoryTimelineEvents); }
            if (loadSpan.StatusTimelineEvents.Load) { statusTimelineEvents = new StatusTimelineEventLoadSpan(loadSpan.StatusTimelineEvents); }
            if (loadSpan.AssigneeTimelineEvents.Load) { assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(loadSpan.AssigneeTimelineEvents); }
            if (loadSpan.CustomFields.Load) { customFields = new CustomFieldValueLoadSpan(loadSpan.CustomFields); }
            // Only the flag is copied; the assignment goes through the getter, which also attaches
            // the handler that selects CurrentApprovalWorkflowGuid.
            IsPendingApproval.Load = loadSpan.IsPendingApproval.Load;
        }

        public ChangeAttachmentLoadSpan Attachments
        {
            get
            {
                // Created unselected with this span as parent; later reads return the same
                // instance, so flags set on it persist.
                if (attachments == null) { attachments = new ChangeAttachmentLoadSpan(false, this); }
                return attachments;
            }
        }
        public AssetLoadSpan Assets
        {
            get
            {
                if (assets == null) { assets = new AssetLoadSpan(false, this); }
                return assets;
            }
        }
        public CustomerLoadSpan OtherCustomersToNotify
        {
            get
            {
                if (otherCustomersToNotify == null) { otherCustomersToNotify = new CustomerLoadSpan(false, this); }
                return otherCustomersToNotify;
            }
        }
        public SupportRepresentativeLoadSpan OtherRepsToNotify
        {
            get
            {
                if (otherRepsToNotify == null) { otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this); }
                return otherRepsToNotify;
            }
        }
        public IncidentLoadSpan AssociatedIncidents
        {
            get
            {
                if (associatedIncidents == null) { associatedIncidents = new IncidentLoadSpan(false, this); }
                return associatedIncidents;
            }
        }
        public PurchaseLoadSpan AssociatedPurchases
        {
            get
            {
                if (associatedPurchases == null) { associatedPurchases = new PurchaseLoadSpan(false, this); }
                return associatedPurchases;
            }
        }
        public ProblemLoadSpan AssociatedProblems
        {
            get
            {
                if (associatedProblems == null) { associatedProblems = new ProblemLoadSpan(false, this); }
                return associatedProblems;
            }
        }
        /// <summary>
        /// Effective SLA, taken from the category, template, customer and company SLAs.
        /// </summary>
        public ServiceLevelAgreementLoadSpan EffectiveSla
        {
            get
            {
                // The handler is attached only when the getter creates the child, so it is wired
                // once per instance.
                if (effectiveSla == null)
                {
                    effectiveSla = new ServiceLevelAgreementLoadSpan(false, this);
                    effectiveSla.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(EffectiveSla_LoadSetTrue);
                }
                return effectiveSla;
            }
        }
        /// <summary>
        /// Does this change have a pending approval?
        /// </summary>
        public LoadSpanProperty IsPendingApproval
        {
            get
            {
                if (_isPendingApproval == null)
                {
                    _isPendingApproval = new LoadSpanProperty(this);
                    // Subscribing here ties the approval flag to the workflow guid; see
                    // IsPendingApproval_LoadSetTrue.
                    _isPendingApproval.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(IsPendingApproval_LoadSetTrue);
                }
                return _isPendingApproval;
            }
        }
        public ChangeWorkflowGroupLoadSpan ChangeWorkflowGroups
        {
            get
            {
                if (changeWorkflowGroups == null) { changeWorkflowGroups = new ChangeWorkflowGroupLoadSpan(false, this); }
                return changeWorkflowGroups;
            }
        }
        public ChangeScheduleLoadSpan Schedule
        {
            get
            {
                if (schedule == null) { schedule = new ChangeScheduleLoadSpan(false, this); }
                return schedule;
            }
        }
        public ConfigurationItemLoadSpan AssociatedConfigurationItems
        {
            get
            {
                if (associatedConfigurationItems == null) { associatedConfigurationItems = new ConfigurationItemLoadSpan(false, this); }
                return associatedConfigurationItems;
            }
        }
        public ChangeLoadSpan AssociatedChanges
        {
            get
            {
                // Nested span for related changes; its own children are separate objects from this
                // span's.
                if (associatedChanges == null) { associatedChanges = new ChangeLoadSpan(false, this); }
                return associatedChanges;
            }
        }
        public PriorityTimelineEventLoadSpan PriorityTimelineEvents
        {
            get
            {
                if (priorityTimelineEvents == null) { priorityTimelineEvents = new PriorityTimelineEventLoadSpan(false, this); }
                return priorityTimelineEvents;
            }
        }
        public CategoryTimelineEventLoadSpan CategoryTimelineEvents
        {
            get
            {
                if (categoryTimelineEvents == null) { categoryTimelineEvents = new CategoryTimelineEventLoadSpan(false, this); }
                return categoryTimelineEvents;
            }
        }
        public StatusTimelineEventLoadSpan StatusTimelineEvents
        {
            get
            {
                if (statusTimelineEvents == null) { statusTimelineEvents = new StatusTimelineEventLoadSpan(false, this); }
                return statusTimelineEvents;
            }
        }
        public AssigneeTimelineEventLoadSpan AssigneeTimelineEvents
        {
            get
            {
                if (assigneeTimelineEvents == null) { assigneeTimelineEvents = new AssigneeTimelineEventLoadSpan(false, this); }
                return assigneeTimelineEvents;
            }
        }
        public CustomFieldValueLoadSpan CustomFields
        {
            get
            {
                if (customFields == null) { customFields = new CustomFieldValueLoadSpan(false, this); }
                return customFields;
            }
        }

        /// <summary>
        /// Alias that returns the base's ServiceContract on every read; no backing field is kept
        /// here.
        /// </summary>
        public ServiceContractLoadSpan ServiceContractAudit
        {
            get { return ServiceContract; }
        }

        /// <summary>
        /// True when the base or any listed child is selected; reading it creates each listed child
        /// still null that is reached before the first selected one. Example: with only Assets.Load
        /// set, the Assets term makes the result true whatever the base reports.
        /// </summary>
        internal override bool LoadProperties {
	        get
	        {
                return base.LoadProperties || Attachments.Load || Assets.Load || OtherCustomersToNotify.Load || OtherRepsToNotify.Load || AssociatedIncidents.Load || AssociatedPurchases.Load || EffectiveSla.Load || IsPendingApproval.Load || AssociatedProblems.Load || ChangeWorkflowGroups.Load || AssociatedConfigurationItems.Load || AssociatedChanges.Load || PriorityTimelineEvents.Load || CategoryTimelineEvents.Load || StatusTimelineEvents.Load || AssigneeTimelineEvents.Load || CustomFields.Load;
	        }
        }

        /// <summary>
        /// Combines the base's IsBaseDirty with a Dirty check on each listed child's State;
        /// evaluation stops at the first hit, but getters reached before it still create missing
        /// children.
        /// </summary>
        public bool IsDirty {
	        get
	        {
                return base.IsBaseDirty || Attachments.State.Equals(LoadSpanState.Dirty) || Assets.State.Equals(LoadSpanState.Dirty) || OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty) || OtherRepsToNotify.State.Equals(LoadSpanState.Dirty) || AssociatedIncidents.State.Equals(LoadSpanState.Dirty) || AssociatedPurchases.State.Equals(LoadSpanState.Dirty) || EffectiveSla.State.Equals(LoadSpanState.Dirty) || IsPendingApproval.State.Equals(LoadSpanState.Dirty) || AssociatedProblems.State.Equals(LoadSpanState.Dirty) || ChangeWorkflowGroups.State.Equals(LoadSpanState.Dirty) || AssociatedConfigurationItems.State.Equals(LoadSpanState.Dirty) || AssociatedChanges.State.Equals(LoadSpanState.Dirty) || PriorityTimelineEvents.State.Equals(LoadSpanState.Dirty) || CategoryTimelineEvents.State.Equals(LoadSpanState.Dirty) || StatusTimelineEvents.State.Equals(LoadSpanState.Dirty) || AssigneeTimelineEvents.State.Equals(LoadSpanState.Dirty) || CustomFields.State.Equals(LoadSpanState.Dirty);
	        }
        }

        private bool IsBaseDirty {
	        get { return true; }
        }

        /// <summary>
        /// Widens this span to include what the other selects: base members first, then each child
        /// the other span marks for loading is merged into this span's child, which the getter
        /// creates if needed. Children the other leaves unselected are not merged.
        /// </summary>
        internal override void Merge(ChangeLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            if (loadSpan.Attachments.Load) { Attachments.Merge(loadSpan.Attachments); }
            if (loadSpan.Assets.Load) { Assets.Merge(loadSpan.Assets); }
            if (loadSpan.OtherCustomersToNotify.Load) { OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify); }
            if (loadSpan.OtherRepsToNotify.Load) { OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify); }
            if (loadSpan.AssociatedIncidents.Load) { AssociatedIncidents.Merge(loadSpan.AssociatedIncidents); }
            if (loadSpan.AssociatedPurchases.Load) { AssociatedPurchases.Merge(loadSpan.AssociatedPurchases); }
            if (loadSpan.EffectiveSla.Load) { EffectiveSla.Merge(loadSpan.EffectiveSla); }
            if (loadSpan.AssociatedProblems.Load) { AssociatedProblems.Merge(loadSpan.AssociatedProblems); }
            if (loadSpan.ChangeWorkflowGroups.Load) { ChangeWorkflowGroups.Merge(loadSpan.ChangeWorkflowGroups); }
            if (loadSpan.AssociatedConfigurationItems.Load) { AssociatedConfigurationItems.Merge(loadSpan.AssociatedConfigurationItems); }
            if (loadSpan.AssociatedChanges.Load) { AssociatedChanges.Merge(loadSpan.AssociatedChanges); }
            if (loadSpan.PriorityTimelineEvents.Load) { PriorityTimelineEvents.Merge(loadSpan.PriorityTimelineEvents); }
            if (loadSpan.CategoryTimelineEvents.Load) { CategoryTimelineEvents.Merge(loadSpan.CategoryTimelineEvents); }
            if (loadSpan.StatusTimelineEvents.Load) { StatusTimelineEvents.Merge(loadSpan.StatusTimelineEvents); }
            if (loadSpan.AssigneeTimelineEvents.Load) { AssigneeTimelineEvents.Merge(loadSpan.AssigneeTimelineEvents); }
            if (loadSpan.CustomFields.Load) { CustomFields.Merge(loadSpan.CustomFields); }
            // After the merges, each listed child's state is overwritten with the other span's, so
            // the incoming state wins whatever the merges left.
            Attachments.SetState(loadSpan.Attachments.State);
            Assets.SetState(loadSpan.Assets.State);
            OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
            OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
            AssociatedIncidents.SetState(loadSpan.AssociatedIncidents.State);
            AssociatedPurchases.SetState(loadSpan.AssociatedPurchases.State);
            EffectiveSla.SetState(loadSpan.EffectiveSla.State);
            // IsPendingApproval has no Merge call of its own here; only its state is taken from
            // the other span.
            IsPendingApproval.SetState(loadSpan.IsPendingApproval.State);
            AssociatedProblems.SetState(loadSpan.AssociatedProblems.State);
            ChangeWorkflowGroups.SetState(loadSpan.ChangeWorkflowGroups.State);
            AssociatedConfigurationItems.SetState(loadSpan.AssociatedConfigurationItems.State);
            AssociatedChanges.SetState(loadSpan.AssociatedChanges.State);
            PriorityTimelineEvents.SetState(loadSpan.PriorityTimelineEvents.State);
            CategoryTimelineEvents.SetState(loadSpan.CategoryTimelineEvents.State);
            StatusTimelineEvents.SetState(loadSpan.StatusTimelineEvents.State);
            AssigneeTimelineEvents.SetState(loadSpan.AssigneeTimelineEvents.State);
            CustomFields.SetState(loadSpan.CustomFields.State);
        }

        /// <summary>
        /// Base members first, then each listed child's own Load flag; the children's nested
        /// selections are not touched. The EffectiveSla and IsPendingApproval assignments go
        /// through getters that attach their LoadSetTrue handlers.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            Attachments.Load = true;
            Assets.Load = true;
            OtherCustomersToNotify.Load = true;
            OtherRepsToNotify.Load = true;
            AssociatedIncidents.Load = true;
            AssociatedPurchases.Load = true;
            EffectiveSla.Load = true;
            IsPendingApproval.Load = true;
            AssociatedProblems.Load = true;
            ChangeWorkflowGroups.Load = true;
            AssociatedConfigurationItems.Load = true;
            AssociatedChanges.Load = true;
            PriorityTimelineEvents.Load = true;
            CategoryTimelineEvents.Load = true;
            StatusTimelineEvents.Load = true;
            AssigneeTimelineEvents.Load = true;
            CustomFields.Load = true;
        }

        /// <summary>
        /// Because the effective SLA is derived from these sources, requesting it also selects
        /// ServiceLevelAgreement on the base span's Company, Customer, Template and Category
        /// children.
        /// </summary>
        private void EffectiveSla_LoadSetTrue()
        {
            Company.ServiceLevelAgreement.Load = true;
            Customer.ServiceLevelAgreement.Load = true;
            Template.ServiceLevelAgreement.Load = true;
            Category.ServiceLevelAgreement.Load = true;
        }

        /// <summary>
        /// Selecting the pending-approval flag also selects CurrentApprovalWorkflowGuid, so the
        /// workflow guid is fetched along with it.
        /// </summary>
        private void IsPendingApproval_LoadSetTrue()
        {
            CurrentApprovalWorkflowGuid.Load = true;
        }
    }
}
