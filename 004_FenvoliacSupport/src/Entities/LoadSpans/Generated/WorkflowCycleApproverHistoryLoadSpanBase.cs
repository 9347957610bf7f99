/*
 * Specifies what to load for a workflow cycle approver history record. It has one plain property,
 * Synopsis. It also has four nested spans: the cycle approver and incident, change and purchase
 * approval history entries. Each member is built on first access with this span as owner. Copying
 * clones only requested children; merging ORs requests, recurses into requested children and then
 * adopts the incoming states. LoadProperties and IsBaseDirty aggregate the five members.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class WorkflowCycleApproverHistoryLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty synopsis;

		/// <summary>
		/// These fields stay null until a getter or the copy constructor assigns them.
		/// </summary>
		WorkflowCycleApproverLoadSpan workflowCycleApprover;
		IncidentApprovalHistoryLoadSpan incidentApprovalHistoryEntry;
		ChangeApprovalHistoryLoadSpan changeApprovalHistoryEntry;
		PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryEntry;

		#region Constructors...
		/// <summary>
		/// Produces a span with no instantiating parent. Synopsis copies its Load flag, and each
		/// child is cloned only if the source requests it. A child the source does not request is
		/// not copied; this span later creates its own empty child through the getter.
		/// </summary>
		protected WorkflowCycleApproverHistoryLoadSpanBase(WorkflowCycleApproverHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			Synopsis.Load = loadSpan.Synopsis.Load;
			if (loadSpan.WorkflowCycleApprover.Load)
			{
				workflowCycleApprover = new WorkflowCycleApproverLoadSpan(loadSpan.WorkflowCycleApprover);
			}
			if (loadSpan.IncidentApprovalHistoryEntry.Load)
			{
				incidentApprovalHistoryEntry = new IncidentApprovalHistoryLoadSpan(loadSpan.IncidentApprovalHistoryEntry);
			}
			if (loadSpan.ChangeApprovalHistoryEntry.Load)
			{
				changeApprovalHistoryEntry = new ChangeApprovalHistoryLoadSpan(loadSpan.ChangeApprovalHistoryEntry);
			}
			if (loadSpan.PurchaseApprovalHistoryEntry.Load)
			{
				purchaseApprovalHistoryEntry = new PurchaseApprovalHistoryLoadSpan(loadSpan.PurchaseApprovalHistoryEntry);
			}
		}

		protected WorkflowCycleApproverHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region Synopsis
		public LoadSpanProperty Synopsis
		{
			get
			{
				if (synopsis == null)
				{
					synopsis = new LoadSpanProperty(this);
				}
				return synopsis;
			}
		}
		#endregion

		#region WorkflowCycleApprover
		/// <summary>
		/// The child starts with loadAllProperties false and this span as its instantiating span.
		/// </summary>
		public WorkflowCycleApproverLoadSpan WorkflowCycleApprover
		{
			get
			{
				if (workflowCycleApprover == null)
				{
					workflowCycleApprover = new WorkflowCycleApproverLoadSpan(false, this);
				}
				return workflowCycleApprover;
			}
		}
		#endregion

		#region IncidentApprovalHistoryEntry
		public IncidentApprovalHistoryLoadSpan IncidentApprovalHistoryEntry
		{
			get
			{
				if (incidentApprovalHistoryEntry == null)
				{
					incidentApprovalHistoryEntry = new IncidentApprovalHistoryLoadSpan(false, this);
				}
				return incidentApprovalHistoryEntry;
			}
		}
		#endregion

		#region ChangeApprovalHistoryEntry
		public ChangeApprovalHistoryLoadSpan ChangeApprovalHistoryEntry
		{
			get
			{
				if (changeApprovalHistoryEntry == null)
				{
					changeApprovalHistoryEntry = new ChangeApprovalHistoryLoadSpan(false, this);
				}
				return changeApprovalHistoryEntry;
			}
		}
		#endregion

		#region PurchaseApprovalHistoryEntry
		public PurchaseApprovalHistoryLoadSpan PurchaseApprovalHistoryEntry
		{
			get
			{
				if (purchaseApprovalHistoryEntry == null)
				{
					purchaseApprovalHistoryEntry = new PurchaseApprovalHistoryLoadSpan(false, this);
				}
				return purchaseApprovalHistoryEntry;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Short-circuits on the first requested member; the span's own Load flag does not count.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (Synopsis.Load || WorkflowCycleApprover.Load || IncidentApprovalHistoryEntry.Load || ChangeApprovalHistoryEntry.Load || PurchaseApprovalHistoryEntry.Load); }
		}

		/// <summary>
		/// True when any member's state equals LoadSpanState.Dirty; members after the first dirty
		/// one are not read.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return (Synopsis.State.Equals(LoadSpanState.Dirty) || WorkflowCycleApprover.State.Equals(LoadSpanState.Dirty) || 
					IncidentApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty) || ChangeApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty) || 
					PurchaseApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Afterwards each requested item stays requested. For example, this {Synopsis} merged with
		/// other {IncidentApprovalHistoryEntry} requests both, and the incident child is merged
		/// recursively.
		/// </summary>
		internal virtual void Merge(WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			Synopsis.Load = Synopsis.Load || loadSpan.Synopsis.Load;
			if (loadSpan.WorkflowCycleApprover.Load)
			{
				WorkflowCycleApprover.Merge(loadSpan.WorkflowCycleApprover);
			}
			if (loadSpan.IncidentApprovalHistoryEntry.Load)
			{
				IncidentApprovalHistoryEntry.Merge(loadSpan.IncidentApprovalHistoryEntry);
			}
			if (loadSpan.ChangeApprovalHistoryEntry.Load)
			{
				ChangeApprovalHistoryEntry.Merge(loadSpan.ChangeApprovalHistoryEntry);
			}
			if (loadSpan.PurchaseApprovalHistoryEntry.Load)
			{
				PurchaseApprovalHistoryEntry.Merge(loadSpan.PurchaseApprovalHistoryEntry);
			}


			// States follow the incoming span for all five members, including children it did not
			// request, and are set after the flags.
			Synopsis.SetState(loadSpan.Synopsis.State);
			WorkflowCycleApprover.SetState(loadSpan.WorkflowCycleApprover.State);
			IncidentApprovalHistoryEntry.SetState(loadSpan.IncidentApprovalHistoryEntry.State);
			ChangeApprovalHistoryEntry.SetState(loadSpan.ChangeApprovalHistoryEntry.State);
			PurchaseApprovalHistoryEntry.SetState(loadSpan.PurchaseApprovalHistoryEntry.State);
		}

		/// <summary>
		/// Sets the top-level flags only, without calling LoadAllProperties on the child spans.
		/// </summary>
		public override void LoadAllProperties()
		{
			Synopsis.Load = true;
			WorkflowCycleApprover.Load = true;
			IncidentApprovalHistoryEntry.Load = true;
			ChangeApprovalHistoryEntry.Load = true;
			PurchaseApprovalHistoryEntry.Load = true;
		}
	}
}
