/*
 * Describes what to load for a workflow cycle approver: a Status property plus nested spans for
 * the approval cycle, a customer and Rep. Members are created lazily and owned by this span.
 * Copying and merging follow the same rule as the other spans: requested children are cloned or
 * merged recursively, and states come from the incoming span.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class WorkflowCycleApproverLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty status;

		WorkflowApprovalCycleLoadSpan workflowApprovalCycle;
		CustomerLoadSpan customer;
		/// <summary>
		/// Rep's field is named rep but holds a SupportRepresentativeLoadSpan.
		/// </summary>
		SupportRepresentativeLoadSpan rep;

		#region Constructors...
		/// <summary>
		/// Unparented copy; each of the three children is cloned only when loadSpan requests it,
		/// and otherwise it is created empty by its getter on first use.
		/// </summary>
		protected WorkflowCycleApproverLoadSpanBase(WorkflowCycleApproverLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			Status.Load = loadSpan.Status.Load;
			if (loadSpan.WorkflowApprovalCycle.Load)
			{
				workflowApprovalCycle = new WorkflowApprovalCycleLoadSpan(loadSpan.WorkflowApprovalCycle);
			}
			if (loadSpan.Customer.Load)
			{
				customer = new CustomerLoadSpan(loadSpan.Customer);
			}
			if (loadSpan.Rep.Load)
			{
				rep = new SupportRepresentativeLoadSpan(loadSpan.Rep);
			}
		}

		protected WorkflowCycleApproverLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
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

		#region WorkflowApprovalCycle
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

		#region Customer
		public CustomerLoadSpan Customer
		{
			get
			{
				if (customer == null)
				{
					customer = new CustomerLoadSpan(false, this);
				}
				return customer;
			}
		}
		#endregion

		#region Rep
		public SupportRepresentativeLoadSpan Rep
		{
			get
			{
				if (rep == null)
				{
					rep = new SupportRepresentativeLoadSpan(false, this);
				}
				return rep;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// True if Status or any child's own Load flag is set; properties inside the children are
		/// not inspected.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (Status.Load || WorkflowApprovalCycle.Load || Customer.Load || Rep.Load); }
		}

		internal bool IsBaseDirty
		{
			get
			{
				return (Status.State.Equals(LoadSpanState.Dirty) || WorkflowApprovalCycle.State.Equals(LoadSpanState.Dirty) || 
					Customer.State.Equals(LoadSpanState.Dirty) || Rep.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// ORs the Status flag, merges only the children the incoming span requests, then copies
		/// all four states from it. For example, an incoming span requesting only Rep leaves
		/// Customer's flags untouched but still overwrites Customer's state.
		/// </summary>
		internal virtual void Merge(WorkflowCycleApproverLoadSpan loadSpan)
		{
			Status.Load = Status.Load || loadSpan.Status.Load;
			if (loadSpan.WorkflowApprovalCycle.Load)
			{
				WorkflowApprovalCycle.Merge(loadSpan.WorkflowApprovalCycle);
			}
			if (loadSpan.Customer.Load)
			{
				Customer.Merge(loadSpan.Customer);
			}
			if (loadSpan.Rep.Load)
			{
				Rep.Merge(loadSpan.Rep);
			}


			Status.SetState(loadSpan.Status.State);
			WorkflowApprovalCycle.SetState(loadSpan.WorkflowApprovalCycle.State);
			Customer.SetState(loadSpan.Customer.State);
			Rep.SetState(loadSpan.Rep.State);
		}

		/// <summary>
		/// Requests the four members at the top level only.
		/// </summary>
		public override void LoadAllProperties()
		{
			Status.Load = true;
			WorkflowApprovalCycle.Load = true;
			Customer.Load = true;
			Rep.Load = true;
		}
	}
}
