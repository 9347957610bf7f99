/*
 * Gives an approver record lazily loaded access to an approval status and to its approval cycle,
 * customer and support-representative references, with per-member states kept in a load span.
 * Getters on a saved entity call WorkflowCycleApproverService.Fill when their member is Unloaded.
 * Setters mark members Loaded during loading, or otherwise Dirty on change. Referenced entities
 * share this entity's sub-spans and become read-only. SetReadOnly cascades from here to every
 * non-null reference.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class WorkflowCycleApproverBase : EntityBase
	{
		protected WorkflowApprovalCycle workflowApprovalCycle;
		protected Customer customer;
		protected SupportRepresentative rep;
		
		private Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadSpan;

		public WorkflowCycleApproverBase() : this(0)
		{
		}
		
		public WorkflowCycleApproverBase(int identifier) : this(identifier, null)
		{
		}

		/// <summary>
		/// Until loaded or set, the status holds the enum value cast from -1, which is what the
		/// getter returns for a new entity.
		/// </summary>
		protected ApprovalStatus status = (ApprovalStatus)(-1);

		/// <summary>
		/// A null span yields a default span built with false. Otherwise a new span object built
		/// from the given one is stored in place of the caller's instance.
		/// </summary>
		public WorkflowCycleApproverBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan workflowCycleApproverLoadSpan) : base(identifier)
		{
			if (workflowCycleApproverLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan(false);
				return;
			}
			loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan(workflowCycleApproverLoadSpan);
		}
		
		/// <summary>
		/// This recreates the span on demand if the field is null, so every getter and setter can
		/// use it directly.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan(false);
				}
				return loadSpan;
			}
		}
		
		/// <summary>
		/// This fills on read only for a saved entity outside loading whose Status member is
		/// Unloaded. The Load flag ensures the lazy load is logged just once.
		/// </summary>
		public virtual ApprovalStatus Status
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Status.Load)
					{
						LogLazyLoad();
						loadSpan.Status.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowCycleApproverService.Fill((WorkflowCycleApprover)this);
				}
				return status;
			}
			set
			{
				// This editability check runs before any span state or field changes.
				VerifyIsEditable();

				ApprovalStatus newValue = value;
				// During loading the member becomes Loaded. Afterwards it becomes Dirty if it was
				// Unloaded, even for an equal value, or if the value differs.
				if (IsLoading)
				{
					LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || status != newValue)
				{
					LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				status = newValue;
			}
		}

		public virtual WorkflowApprovalCycle WorkflowApprovalCycle
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.WorkflowApprovalCycle.Load)
					{
						LogLazyLoad();
						LoadSpan.WorkflowApprovalCycle.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowCycleApproverService.Fill((WorkflowCycleApprover)this);
				}
				// A reference still null after filling becomes a new empty read-only cycle that
				// shares this entity's sub-span and is kept for later reads.
				if (workflowApprovalCycle == null)
				{
					workflowApprovalCycle = new WorkflowApprovalCycle();
					LoadSpan.WorkflowApprovalCycle.Merge(workflowApprovalCycle.LoadSpan);
					workflowApprovalCycle.SetLoadSpan(LoadSpan.WorkflowApprovalCycle);
					workflowApprovalCycle.SetReadOnly();
				}
				return workflowApprovalCycle;
			}
			set
			{
				VerifyIsEditable();
				WorkflowApprovalCycle newValue = value;
				if (IsLoading)
				{
					LoadSpan.WorkflowApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || workflowApprovalCycle != newValue)
				{
					LoadSpan.WorkflowApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				workflowApprovalCycle = newValue;
				// A non-null value adopts this entity's sub-span, with its own span merged in
				// first, unless it already uses it. It is then made read-only.
				if (workflowApprovalCycle != null)
				{
					if (workflowApprovalCycle.LoadSpan != LoadSpan.WorkflowApprovalCycle)
					{
						LoadSpan.WorkflowApprovalCycle.Merge(workflowApprovalCycle.LoadSpan);
						workflowApprovalCycle.SetLoadSpan(LoadSpan.WorkflowApprovalCycle);
					}
					workflowApprovalCycle.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This follows the same fill, placeholder and span-sharing steps as WorkflowApprovalCycle,
		/// using the Customer sub-span.
		/// </summary>
		public virtual Customer Customer
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Customer.Load)
					{
						LogLazyLoad();
						LoadSpan.Customer.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowCycleApproverService.Fill((WorkflowCycleApprover)this);
				}
				if (customer == null)
				{
					customer = new Customer();
					LoadSpan.Customer.Merge(customer.LoadSpan);
					customer.SetLoadSpan(LoadSpan.Customer);
					customer.SetReadOnly();
				}
				return customer;
			}
			set
			{
				VerifyIsEditable();
				Customer newValue = value;
				if (IsLoading)
				{
					LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.Customer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || customer != newValue)
				{
					LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				customer = newValue;
				if (customer != null)
				{
					if (customer.LoadSpan != LoadSpan.Customer)
					{
						LoadSpan.Customer.Merge(customer.LoadSpan);
						customer.SetLoadSpan(LoadSpan.Customer);
					}
					customer.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This uses the same pattern with the Rep sub-span and field.
		/// </summary>
		public virtual SupportRepresentative Rep
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Rep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Rep.Load)
					{
						LogLazyLoad();
						LoadSpan.Rep.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowCycleApproverService.Fill((WorkflowCycleApprover)this);
				}
				if (rep == null)
				{
					rep = new SupportRepresentative();
					LoadSpan.Rep.Merge(rep.LoadSpan);
					rep.SetLoadSpan(LoadSpan.Rep);
					rep.SetReadOnly();
				}
				return rep;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading)
				{
					LoadSpan.Rep.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.Rep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || rep != newValue)
				{
					LoadSpan.Rep.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				rep = newValue;
				if (rep != null)
				{
					if (rep.LoadSpan != LoadSpan.Rep)
					{
						LoadSpan.Rep.Merge(rep.LoadSpan);
						rep.SetLoadSpan(LoadSpan.Rep);
					}
					rep.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This stores the given span instance as is, so states are shared with any other holder.
		/// Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// This cascades read-only to each reference that is already set. Unread references get
		/// read-only placeholders when first read.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			
			if (workflowApprovalCycle != null)
			{
				workflowApprovalCycle.SetReadOnly();
			}
			if (customer != null)
			{
				customer.SetReadOnly();
			}
			if (rep != null)
			{
				rep.SetReadOnly();
			}
		}
	}
}
