/*
 * Keeps the stored fields of a workflow cycle approver history record: a trimmed synopsis and
 * links to an approver and to incident, change and purchase approval history entries. Each getter
 * checks its slot in the shared load span. On a persisted entity that is not loading and whose
 * slot is still Unloaded, it flags the slot and asks WorkflowCycleApproverHistoryService.Fill to
 * populate the whole object. Setters mark a slot Loaded while a fill is running, and Dirty
 * otherwise when the value changes. Related entities are bound to this entity's sub-spans and made
 * read-only, and SetReadOnly cascades to them.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Holds the persistent state of a WorkflowCycleApproverHistory.
	/// </summary>
	public abstract class WorkflowCycleApproverHistoryBase : EntityBase {
		/// <summary>
		/// Related entities stay null until set or first read; on a read, the getter substitutes an
		/// empty read-only placeholder for null.
		/// </summary>
		protected WorkflowCycleApprover workflowCycleApprover;
		protected IncidentApprovalHistory incidentApprovalHistoryEntry;
		protected ChangeApprovalHistory changeApprovalHistoryEntry;
		protected PurchaseApprovalHistory purchaseApprovalHistoryEntry;
		/// <summary>
		/// Starts empty rather than null, and the setter keeps it non-null by turning null into an
		/// empty string.
		/// </summary>
		protected string synopsis = string.Empty;
		/// <summary>
		/// Tracks, per property, a state (Unloaded, Loaded or Dirty) and whether loading was
		/// requested; its child spans are also handed to related entities.
		/// </summary>
		private WorkflowCycleApproverHistoryLoadSpan loadSpan;

		#region Constructors

		/// <summary>
		/// Initializes default values for a WorkflowCycleApproverHistoryBase instance.
		/// </summary>
		public WorkflowCycleApproverHistoryBase() : this(0) {}

		/// <summary>
		/// Initializes a WorkflowCycleApproverHistoryBase instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the WorkflowCycleApproverHistory.</param>
		public WorkflowCycleApproverHistoryBase(int identifier) : this(identifier, (WorkflowCycleApproverHistoryLoadSpan)null) {}

		/// <summary>
		/// Initializes a WorkflowCycleApproverHistoryBase instance by identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the WorkflowCycleApproverHistory.</param>
		public WorkflowCycleApproverHistoryBase(int identifier, WorkflowCycleApproverHistoryLoadSpan workflowCycleApproverHistoryLoadSpan) : base(identifier) {
			// Without a span, every slot starts from a span built with false. Otherwise a new span
			// is built from the caller's, so the field never refers to the passed-in object
			// itself.
			if (workflowCycleApproverHistoryLoadSpan == null) {
				this.loadSpan = new WorkflowCycleApproverHistoryLoadSpan(false);
			}
			else {
				this.loadSpan = new WorkflowCycleApproverHistoryLoadSpan(workflowCycleApproverHistoryLoadSpan);
			}
		}

		#endregion

		public WorkflowCycleApproverHistoryLoadSpan LoadSpan {
			get {
				// Guarantees callers a non-null span even if the field was never assigned.
				if (this.loadSpan == null) {
					this.loadSpan = new WorkflowCycleApproverHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		public virtual string Synopsis {
			get {
				// A new entity has nothing stored to fetch, and during a fill the service is
				// writing these fields. So only a persisted, idle entity with an Unloaded synopsis
				// triggers Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Synopsis.State == LoadSpanState.Unloaded)
				{
					// The lazy-load log entry is written only when the span had not already
					// requested this field; setting Load afterwards prevents a repeat entry.
					if (! this.LoadSpan.Synopsis.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Synopsis.Load = true;
					}
					// Fill populates the entire entity, not just this property. The cast throws
					// InvalidCastException if the runtime object is not a
					// WorkflowCycleApproverHistory.
					WorkflowCycleApproverHistoryService.Fill((WorkflowCycleApproverHistory)this);
				}
				return this.synopsis;
			}
			set {
				this.VerifyIsEditable();

				// Null becomes empty and whitespace is trimmed before the comparison below, so "
				// Ok " against a stored "Ok" counts as no change.
				string newValue = value == null ? string.Empty : value.Trim();

				// Writes made by the service mark the slot Loaded. Any other write marks it Dirty
				// when the slot was never loaded or the trimmed value differs. For example, stored
				// "Ok" in state Loaded set to " Ok " stays Loaded, while "Done" makes it Dirty.
				if (this.IsLoading) {
					this.LoadSpan.Synopsis.SetState(LoadSpanState.Loaded);
				}
				else if( this.LoadSpan.Synopsis.State == LoadSpanState.Unloaded || this.synopsis != newValue ) {
					this.LoadSpan.Synopsis.SetState(LoadSpanState.Dirty);
				}

				this.synopsis = newValue;
			}
		}

		public virtual WorkflowCycleApprover WorkflowCycleApprover {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WorkflowCycleApprover.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.WorkflowCycleApprover.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.WorkflowCycleApprover.Load = true;
					}
					WorkflowCycleApproverHistoryService.Fill((WorkflowCycleApproverHistory)this);
				}

				// The getter never returns null. When nothing was loaded or null was set, an empty
				// approver is created, bound to this entity's approver sub-span and made
				// read-only.
				if (this.workflowCycleApprover == null) {
					this.workflowCycleApprover = new WorkflowCycleApprover();
					// Merge runs before SetLoadSpan so that state held by the fresh entity's own
					// span is carried into the shared sub-span before the entity adopts it.
					this.LoadSpan.WorkflowCycleApprover.Merge(this.workflowCycleApprover.LoadSpan);
					this.workflowCycleApprover.SetLoadSpan(this.LoadSpan.WorkflowCycleApprover);
					this.workflowCycleApprover.SetReadOnly();
				}

				return this.workflowCycleApprover;
			}
			set {
				this.VerifyIsEditable();

				// No trimming or null conversion here; a null value is stored and replaced by a
				// placeholder on the next read.
				WorkflowCycleApprover newValue = value;

				// Same Loaded/Dirty rule as Synopsis, with the != comparison made against the
				// approver currently held.
				if (this.IsLoading) {
					this.LoadSpan.WorkflowCycleApprover.SetState(LoadSpanState.Loaded);
				}
				else if( this.LoadSpan.WorkflowCycleApprover.State == LoadSpanState.Unloaded || this.workflowCycleApprover != newValue ) {
					this.LoadSpan.WorkflowCycleApprover.SetState(LoadSpanState.Dirty);
				}

				this.workflowCycleApprover = newValue;

				if (this.workflowCycleApprover != null) {
					// Rebinding happens only when the assigned entity uses a different span, so
					// reassigning an already bound instance does not merge again.
					if (this.workflowCycleApprover.LoadSpan != this.LoadSpan.WorkflowCycleApprover) {
						this.LoadSpan.WorkflowCycleApprover.Merge(this.workflowCycleApprover.LoadSpan);
						this.workflowCycleApprover.SetLoadSpan(this.LoadSpan.WorkflowCycleApprover);
					}
					// Assigned approvers are made read-only whether or not they were rebound.
					this.workflowCycleApprover.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Follows the same lazy-load, placeholder and binding steps as WorkflowCycleApprover,
		/// using the IncidentApprovalHistoryEntry slot of the span.
		/// </summary>
		public virtual IncidentApprovalHistory IncidentApprovalHistoryEntry {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.IncidentApprovalHistoryEntry.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.IncidentApprovalHistoryEntry.Load = true;
					}
					WorkflowCycleApproverHistoryService.Fill((WorkflowCycleApproverHistory)this);
				}

				if (this.incidentApprovalHistoryEntry == null) {
					this.incidentApprovalHistoryEntry = new IncidentApprovalHistory();
					this.LoadSpan.IncidentApprovalHistoryEntry.Merge(this.incidentApprovalHistoryEntry.LoadSpan);
					this.incidentApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.IncidentApprovalHistoryEntry);
					this.incidentApprovalHistoryEntry.SetReadOnly();
				}

				return this.incidentApprovalHistoryEntry;
			}
			set {
				this.VerifyIsEditable();

				IncidentApprovalHistory newValue = value;

				if (this.IsLoading) {
					this.LoadSpan.IncidentApprovalHistoryEntry.SetState(LoadSpanState.Loaded);
				}
				else if( this.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Unloaded || this.incidentApprovalHistoryEntry != newValue ) {
					this.LoadSpan.IncidentApprovalHistoryEntry.SetState(LoadSpanState.Dirty);
				}

				this.incidentApprovalHistoryEntry = newValue;

				if (this.incidentApprovalHistoryEntry != null) {
					if (this.incidentApprovalHistoryEntry.LoadSpan != this.LoadSpan.IncidentApprovalHistoryEntry) {
						this.LoadSpan.IncidentApprovalHistoryEntry.Merge(this.incidentApprovalHistoryEntry.LoadSpan);
						this.incidentApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.IncidentApprovalHistoryEntry);
					}
					this.incidentApprovalHistoryEntry.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Follows the same lazy-load, placeholder and binding steps as WorkflowCycleApprover,
		/// using the ChangeApprovalHistoryEntry slot.
		/// </summary>
		public virtual ChangeApprovalHistory ChangeApprovalHistoryEntry {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.ChangeApprovalHistoryEntry.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ChangeApprovalHistoryEntry.Load = true;
					}
					WorkflowCycleApproverHistoryService.Fill((WorkflowCycleApproverHistory)this);
				}

				if (this.changeApprovalHistoryEntry == null) {
					this.changeApprovalHistoryEntry = new ChangeApprovalHistory();
					this.LoadSpan.ChangeApprovalHistoryEntry.Merge(this.changeApprovalHistoryEntry.LoadSpan);
					this.changeApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.ChangeApprovalHistoryEntry);
					this.changeApprovalHistoryEntry.SetReadOnly();
				}

				return this.changeApprovalHistoryEntry;
			}
			set {
				this.VerifyIsEditable();

				ChangeApprovalHistory newValue = value;

				if (this.IsLoading) {
					this.LoadSpan.ChangeApprovalHistoryEntry.SetState(LoadSpanState.Loaded);
				}
				else if( this.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Unloaded || this.changeApprovalHistoryEntry != newValue ) {
					this.LoadSpan.ChangeApprovalHistoryEntry.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalHistoryEntry = newValue;

				if (this.changeApprovalHistoryEntry != null) {
					if (this.changeApprovalHistoryEntry.LoadSpan != this.LoadSpan.ChangeApprovalHistoryEntry) {
						this.LoadSpan.ChangeApprovalHistoryEntry.Merge(this.changeApprovalHistoryEntry.LoadSpan);
						this.changeApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.ChangeApprovalHistoryEntry);
					}
					this.changeApprovalHistoryEntry.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Follows the same lazy-load, placeholder and binding steps as WorkflowCycleApprover,
		/// using the PurchaseApprovalHistoryEntry slot.
		/// </summary>
		public virtual PurchaseApprovalHistory PurchaseApprovalHistoryEntry {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Unloaded)
				{
					if (! this.LoadSpan.PurchaseApprovalHistoryEntry.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.PurchaseApprovalHistoryEntry.Load = true;
					}
					WorkflowCycleApproverHistoryService.Fill((WorkflowCycleApproverHistory)this);
				}

				if (this.purchaseApprovalHistoryEntry == null) {
					this.purchaseApprovalHistoryEntry = new PurchaseApprovalHistory();
					this.LoadSpan.PurchaseApprovalHistoryEntry.Merge(this.purchaseApprovalHistoryEntry.LoadSpan);
					this.purchaseApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.PurchaseApprovalHistoryEntry);
					this.purchaseApprovalHistoryEntry.SetReadOnly();
				}

				return this.purchaseApprovalHistoryEntry;
			}
			set {
				this.VerifyIsEditable();

				PurchaseApprovalHistory newValue = value;

				if (this.IsLoading) {
					this.LoadSpan.PurchaseApprovalHistoryEntry.SetState(LoadSpanState.Loaded);
				}
				else if( this.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Unloaded || this.purchaseApprovalHistoryEntry != newValue ) {
					this.LoadSpan.PurchaseApprovalHistoryEntry.SetState(LoadSpanState.Dirty);
				}

				this.purchaseApprovalHistoryEntry = newValue;

				if (this.purchaseApprovalHistoryEntry != null) {
					if (this.purchaseApprovalHistoryEntry.LoadSpan != this.LoadSpan.PurchaseApprovalHistoryEntry) {
						this.LoadSpan.PurchaseApprovalHistoryEntry.Merge(this.purchaseApprovalHistoryEntry.LoadSpan);
						this.purchaseApprovalHistoryEntry.SetLoadSpan(this.LoadSpan.PurchaseApprovalHistoryEntry);
					}
					this.purchaseApprovalHistoryEntry.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Replaces the span outright, unlike the constructor, which builds a new one. This lets a
		/// holder bind this entity to its own sub-span, the way the accessors here bind related
		/// entities. Null is rejected so LoadSpan keeps returning a usable span.
		/// </summary>
		internal void SetLoadSpan(WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			// Cascades only to related entities already held; placeholders created later are made
			// read-only by the getters themselves.
			base.SetReadOnly();
			if (this.workflowCycleApprover != null) {
				this.workflowCycleApprover.SetReadOnly();
			}
			if (this.incidentApprovalHistoryEntry != null) {
				this.incidentApprovalHistoryEntry.SetReadOnly();
			}
			if (this.changeApprovalHistoryEntry != null) {
				this.changeApprovalHistoryEntry.SetReadOnly();
			}
			if (this.purchaseApprovalHistoryEntry != null) {
				this.purchaseApprovalHistoryEntry.SetReadOnly();
			}
		}
	}
}
