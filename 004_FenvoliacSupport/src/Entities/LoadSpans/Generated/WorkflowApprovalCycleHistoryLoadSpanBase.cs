/*
 * Defines what to load for a workflow approval cycle history record. It has two plain properties,
 * IsAfter and Synopsis. It also has four nested spans: the workflow approval cycle and incident,
 * change and purchase approval history entries. Members are created lazily and owned by this span.
 * The copy constructor clones only children that are marked for loading. Merge combines requests
 * by OR, merges requested children recursively and then copies every member's state from the
 * incoming span. LoadProperties and IsBaseDirty scan all six members.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class WorkflowApprovalCycleHistoryLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty isAfter;
		LoadSpanProperty synopsis;

		/// <summary>
		/// Child spans start null and are created by their getters; the copy constructor may fill
		/// them with clones instead.
		/// </summary>
		WorkflowApprovalCycleLoadSpan workflowApprovalCycle;
		IncidentApprovalHistoryLoadSpan incidentApprovalHistoryEntry;
		ChangeApprovalHistoryLoadSpan changeApprovalHistoryEntry;
		PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryEntry;

		#region Constructors...
		/// <summary>
		/// Parentless copy. IsAfter and Synopsis copy only their Load flag. Each of the four
		/// children is cloned only when the source requests it, so an unrequested child in the
		/// source becomes a fresh, unrequested child owned by this copy when first read.
		/// </summary>
		protected WorkflowApprovalCycleHistoryLoadSpanBase(WorkflowApprovalCycleHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			IsAfter.Load = loadSpan.IsAfter.Load;
			Synopsis.Load = loadSpan.Synopsis.Load;
			if (loadSpan.WorkflowApprovalCycle.Load)
			{
				workflowApprovalCycle = new WorkflowApprovalCycleLoadSpan(loadSpan.WorkflowApprovalCycle);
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

		protected WorkflowApprovalCycleHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region IsAfter
		public LoadSpanProperty IsAfter
		{
			get
			{
				if (isAfter == null)
				{
					isAfter = new LoadSpanProperty(this);
				}
				return isAfter;
			}
		}
		#endregion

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

		#region WorkflowApprovalCycle
		/// <summary>
		/// Passing this gives the child a reference to its owner; the child is built with
		/// loadAllProperties false, so it starts with nothing requested.
		/// </summary>
		public WorkflowApprovalCycleLoadSpan WorkflowApprovalCycle
		{
			get
			{
				if (workflowApprovalCycle == null)
				{
					workflowApprovalCycle = new WorkflowApprovalCycleLoadSpan(false, this);
				}
				return workflowApprovalCycle;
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
		/// True as soon as any of the six members is requested. Evaluation stops at the first true,
		/// so children after it are not instantiated by this call.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (IsAfter.Load || Synopsis.Load || WorkflowApprovalCycle.Load || IncidentApprovalHistoryEntry.Load || ChangeApprovalHistoryEntry.Load || PurchaseApprovalHistoryEntry.Load); }
		}

		/// <summary>
		/// The same short-circuiting applies here. For example, if Synopsis is dirty, the four
		/// child getters are not reached.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return (IsAfter.State.Equals(LoadSpanState.Dirty) || Synopsis.State.Equals(LoadSpanState.Dirty) || 
					WorkflowApprovalCycle.State.Equals(LoadSpanState.Dirty) || IncidentApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty) || 
					ChangeApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty) || PurchaseApprovalHistoryEntry.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Recursion happens only for children the incoming span requests. For example, an incoming
		/// span requesting only ChangeApprovalHistoryEntry leaves the other three children's flags
		/// unchanged.
		/// </summary>
		internal virtual void Merge(WorkflowApprovalCycleHistoryLoadSpan loadSpan)
		{
			IsAfter.Load = IsAfter.Load || loadSpan.IsAfter.Load;
			Synopsis.Load = Synopsis.Load || loadSpan.Synopsis.Load;
			if (loadSpan.WorkflowApprovalCycle.Load)
			{
				WorkflowApprovalCycle.Merge(loadSpan.WorkflowApprovalCycle);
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


			// States are applied for all six members whether or not they were requested, and after
			// the flag merge above.
			IsAfter.SetState(loadSpan.IsAfter.State);
			Synopsis.SetState(loadSpan.Synopsis.State);
			WorkflowApprovalCycle.SetState(loadSpan.WorkflowApprovalCycle.State);
			IncidentApprovalHistoryEntry.SetState(loadSpan.IncidentApprovalHistoryEntry.State);
			ChangeApprovalHistoryEntry.SetState(loadSpan.ChangeApprovalHistoryEntry.State);
			PurchaseApprovalHistoryEntry.SetState(loadSpan.PurchaseApprovalHistoryEntry.State);
		}

		/// <summary>
		/// Only top-level flags are set; each child's inner properties keep whatever flags they
		/// already had.
		/// </summary>
		public override void LoadAllProperties()
		{
			IsAfter.Load = true;
			Synopsis.Load = true;
			WorkflowApprovalCycle.Load = true;
			IncidentApprovalHistoryEntry.Load = true;
			ChangeApprovalHistoryEntry.Load = true;
			PurchaseApprovalHistoryEntry.Load = true;
		}
	}
}
