/*
 * Category load spans keep nine per-field flag objects here, plus two nested spans: one for the
 * parent category and one for the approval cycle. Every holder is created on first read with this
 * span as its owner. The copy constructor, Merge, LoadProperties, IsBaseDirty and
 * LoadAllProperties each walk the nine field flags and then the two nested spans. Nested spans are
 * copied or merged only when the source marks them loaded.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class CategoryLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Every backing field is null until first read. parent and approvalCycle are whole nested
        /// spans with their own flags rather than single flag objects.
        /// </summary>
        private LoadSpanProperty guid;
        private LoadSpanProperty entry;
        private LoadSpanProperty level;
        private LoadSpanProperty hasChildren;
        private LoadSpanProperty callScript;
        private LoadSpanProperty customFieldCollectionIdentifier;
        private LoadSpanProperty availableToCustomers;
        private LoadSpanProperty pendingDeletion;
        private LoadSpanProperty slaID;
        /// <summary>
        /// parent is a span of the same category kind, so repeated reads such as Parent.Parent
        /// build a chain, adding one level per read.
        /// </summary>
        private CategoryLoadSpan parent;
        private ApprovalCycleLoadSpan approvalCycle;

        /// <summary>
        /// The copy constructor starts unowned through this(false, null). It copies the span's own
        /// Load and the nine field flags, then the nested spans. Field states are not copied.
        /// </summary>
        protected CategoryLoadSpanBase(CategoryLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.Guid.Load = loadSpan.Guid.Load;
            this.Entry.Load = loadSpan.Entry.Load;
            this.Level.Load = loadSpan.Level.Load;
            this.HasChildren.Load = loadSpan.HasChildren.Load;
            this.CallScript.Load = loadSpan.CallScript.Load;
            this.CustomFieldCollectionIdentifier.Load = loadSpan.CustomFieldCollectionIdentifier.Load;
            this.AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;
            this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
            this.SlaID.Load = loadSpan.SlaID.Load;
            // A nested span is copied only when the source marks it loaded. Otherwise the field
            // stays null, and a later read of Parent or ApprovalCycle makes a fresh unloaded span
            // owned by this copy.
            if (loadSpan.Parent.Load) this.parent = new CategoryLoadSpan(loadSpan.Parent);
            if (loadSpan.ApprovalCycle.Load) this.approvalCycle = new ApprovalCycleLoadSpan(loadSpan.ApprovalCycle);
        }

        protected CategoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        public LoadSpanProperty Guid
        {
            get
            {
                if (this.guid == null) this.guid = new LoadSpanProperty(this);
                return this.guid;
            }
        }

        public LoadSpanProperty Entry
        {
            get
            {
                if (this.entry == null) this.entry = new LoadSpanProperty(this);
                return this.entry;
            }
        }

        public LoadSpanProperty Level
        {
            get
            {
                if (this.level == null) this.level = new LoadSpanProperty(this);
                return this.level;
            }
        }

        public LoadSpanProperty HasChildren
        {
            get
            {
                if (this.hasChildren == null) this.hasChildren = new LoadSpanProperty(this);
                return this.hasChildren;
            }
        }

        public LoadSpanProperty CallScript
        {
            get
            {
                if (this.callScript == null) this.callScript = new LoadSpanProperty(this);
                return this.callScript;
            }
        }

        public LoadSpanProperty CustomFieldCollectionIdentifier
        {
            get
            {
                if (this.customFieldCollectionIdentifier == null) this.customFieldCollectionIdentifier = new LoadSpanProperty(this);
                return this.customFieldCollectionIdentifier;
            }
        }

        public LoadSpanProperty AvailableToCustomers
        {
            get
            {
                if (this.availableToCustomers == null) this.availableToCustomers = new LoadSpanProperty(this);
                return this.availableToCustomers;
            }
        }

        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (this.pendingDeletion == null) this.pendingDeletion = new LoadSpanProperty(this);
                return this.pendingDeletion;
            }
        }

        public LoadSpanProperty SlaID
        {
            get
            {
                if (this.slaID == null) this.slaID = new LoadSpanProperty(this);
                return this.slaID;
            }
        }

        /// <summary>
        /// Parent creates a CategoryLoadSpan owned by this span, passing false for load-all, so a
        /// nested level exists only once something reads it.
        /// </summary>
        public CategoryLoadSpan Parent
        {
            get
            {
                if (this.parent == null) this.parent = new CategoryLoadSpan(false, this);
                return this.parent;
            }
        }

        public ApprovalCycleLoadSpan ApprovalCycle
        {
            get
            {
                if (this.approvalCycle == null) this.approvalCycle = new ApprovalCycleLoadSpan(false, this);
                return this.approvalCycle;
            }
        }


        /// <summary>
        /// Returns true when any field flag or either nested span's Load is set. The chain stops at
        /// the first true value, so when Guid.Load is true this check creates neither Parent nor
        /// ApprovalCycle. It uses each nested span's own Load rather than the flags inside it.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Guid.Load || this.Entry.Load || this.Level.Load || this.HasChildren.Load || this.CallScript.Load || this.CustomFieldCollectionIdentifier.Load || this.AvailableToCustomers.Load || this.PendingDeletion.Load || this.SlaID.Load || this.Parent.Load || this.ApprovalCycle.Load;
            }
        }

        /// <summary>
        /// Each nested span counts as dirty through its State alone, next to the nine field states.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.Guid.State.Equals(LoadSpanState.Dirty) || this.Entry.State.Equals(LoadSpanState.Dirty) || this.Level.State.Equals(LoadSpanState.Dirty) || this.HasChildren.State.Equals(LoadSpanState.Dirty) || this.CallScript.State.Equals(LoadSpanState.Dirty) || this.CustomFieldCollectionIdentifier.State.Equals(LoadSpanState.Dirty) || this.AvailableToCustomers.State.Equals(LoadSpanState.Dirty) || this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || this.SlaID.State.Equals(LoadSpanState.Dirty) || this.Parent.State.Equals(LoadSpanState.Dirty) || this.ApprovalCycle.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Field flags are ORed as in AssetTypeLoadSpanBase. A nested span gets its own Merge only
        /// when the source loaded it, yet all 11 states go to SetState. Example: if the source's
        /// Parent.Load is false, this Parent's flags are left as they were, but its state is still
        /// handed over.
        /// </summary>
        internal virtual void Merge(CategoryLoadSpan loadSpan)
        {
            this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
            this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
            this.Level.Load = this.Level.Load || loadSpan.Level.Load;
            this.HasChildren.Load = this.HasChildren.Load || loadSpan.HasChildren.Load;
            this.CallScript.Load = this.CallScript.Load || loadSpan.CallScript.Load;
            this.CustomFieldCollectionIdentifier.Load = this.CustomFieldCollectionIdentifier.Load || loadSpan.CustomFieldCollectionIdentifier.Load;
            this.AvailableToCustomers.Load = this.AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.SlaID.Load = this.SlaID.Load || loadSpan.SlaID.Load;
            if (loadSpan.Parent.Load) this.Parent.Merge(loadSpan.Parent);
            if (loadSpan.ApprovalCycle.Load) this.ApprovalCycle.Merge(loadSpan.ApprovalCycle);
            this.Guid.SetState(loadSpan.Guid.State);
            this.Entry.SetState(loadSpan.Entry.State);
            this.Level.SetState(loadSpan.Level.State);
            this.HasChildren.SetState(loadSpan.HasChildren.State);
            this.CallScript.SetState(loadSpan.CallScript.State);
            this.CustomFieldCollectionIdentifier.SetState(loadSpan.CustomFieldCollectionIdentifier.State);
            this.AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.SlaID.SetState(loadSpan.SlaID.State);
            this.Parent.SetState(loadSpan.Parent.State);
            this.ApprovalCycle.SetState(loadSpan.ApprovalCycle.State);
        }

        /// <summary>
        /// Sets the nine field flags and the Load of both nested spans, creating the nested spans
        /// if needed. It does not call LoadAllProperties on Parent or ApprovalCycle, so it sets
        /// only their own Load.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Guid.Load = true;
            this.Entry.Load = true;
            this.Level.Load = true;
            this.HasChildren.Load = true;
            this.CallScript.Load = true;
            this.CustomFieldCollectionIdentifier.Load = true;
            this.AvailableToCustomers.Load = true;
            this.PendingDeletion.Load = true;
            this.SlaID.Load = true;
            this.Parent.Load = true;
            this.ApprovalCycle.Load = true;
        }
    }
}
