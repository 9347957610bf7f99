using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Load description for a workflow approval cycle: group GUID, status and the linked approval
	/// cycle.
	/// </summary>
	public abstract class WorkflowApprovalCycleLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty workflowGroupGuid;
		LoadSpanProperty status;

		ApprovalCycleLoadSpan approvalCycle;

		#region Constructors...
		protected WorkflowApprovalCycleLoadSpanBase(WorkflowApprovalCycleLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			WorkflowGroupGuid.Load = loadSpan.WorkflowGroupGuid.Load;
			Status.Load = loadSpan.Status.Load;
			if (loadSpan.ApprovalCycle.Load)
			{
				approvalCycle = new ApprovalCycleLoadSpan(loadSpan.ApprovalCycle);
			}
		}

		protected WorkflowApprovalCycleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region WorkflowGroupGuid
		public LoadSpanProperty WorkflowGroupGuid
		{
			get
			{
				if (workflowGroupGuid == null)
				{
					workflowGroupGuid = new LoadSpanProperty(this);
				}
				return workflowGroupGuid;
			}
		}
		#endregion

		#region Status
		public LoadSpanProperty Status
		{
			get
			{
				if (status == null)
				{
					status = new LoadSpanProperty(this);
				}
				return status;
			}
		}
		#endregion

		#region ApprovalCycle
		public ApprovalCycleLoadSpan ApprovalCycle
		{
			get
			{
				if (approvalCycle == null)
				{
					approvalCycle = new ApprovalCycleLoadSpan(false, this);
				}
				return approvalCycle;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Does not look at this span's own Load. A span with Load true and no member flags set
		/// returns false.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (WorkflowGroupGuid.Load || Status.Load || ApprovalCycle.Load); }
		}

		internal bool IsBaseDirty
		{
			get
			{
				return (WorkflowGroupGuid.State.Equals(LoadSpanState.Dirty) || Status.State.Equals(LoadSpanState.Dirty) || 
					ApprovalCycle.State.Equals(LoadSpanState.Dirty));
			}
		}

		internal virtual void Merge(WorkflowApprovalCycleLoadSpan loadSpan)
		{
			WorkflowGroupGuid.Load = WorkflowGroupGuid.Load || loadSpan.WorkflowGroupGuid.Load;
			Status.Load = Status.Load || loadSpan.Status.Load;
			if (loadSpan.ApprovalCycle.Load)
			{
				ApprovalCycle.Merge(loadSpan.ApprovalCycle);
			}


			// Runs after the flags are combined. Each member's state is passed the argument's,
			// whatever the flags were.
			WorkflowGroupGuid.SetState(loadSpan.WorkflowGroupGuid.State);
			Status.SetState(loadSpan.Status.State);
			ApprovalCycle.SetState(loadSpan.ApprovalCycle.State);
		}

		/// <summary>
		/// Flags ApprovalCycle itself. Its own fields keep whatever flags they had.
		/// </summary>
		public override void LoadAllProperties()
		{
			WorkflowGroupGuid.Load = true;
			Status.Load = true;
			ApprovalCycle.Load = true;
		}
	}
}
