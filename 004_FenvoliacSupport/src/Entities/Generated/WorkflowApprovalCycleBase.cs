using System;


using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for a workflow approval cycle record: a workflow group Guid, an approval status and the
	/// linked ApprovalCycle, all lazy loaded through WorkflowApprovalCycleService.Fill.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	public abstract class WorkflowApprovalCycleBase : EntityBase
	{
		#region Protected members

		/// <summary>
		/// ApprovalCycle link
		/// </summary>
		protected ApprovalCycle approvalCycle;

		#endregion

		#region Private members

		private Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadSpan;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new Group Approval Cycle with all default attributes
		/// </summary>
		public WorkflowApprovalCycleBase()
			: this(0)
		{
		}

		/// <summary>
		/// Creates a new Group Approval Cycle with all default attributes
		/// </summary>
		public WorkflowApprovalCycleBase(int identifier)
			: this(identifier, null)
		{
		}

		#endregion

		#region Attributes

		/// <summary>
		/// WorkflowGroupGuid property link
		/// </summary>
		protected System.Guid workflowGroupGuid = System.Guid.Empty;
	
		/// <summary>
		/// Status property link
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalStatus status = Fenvolia.cSupport.Entities.ApprovalStatus.Null;

		#endregion

		#region Internal/Protected constructors

		/// <summary>
		/// Creates a new Group Approval Cycle with the specified data
		/// </summary>
		/// <param name="identifier">Group Approval Cycle Identify</param>
		/// <param name="workflowApprovalCycleLoadSpan">The Group Approval Cycle Load Span</param>
		public WorkflowApprovalCycleBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan workflowApprovalCycleLoadSpan)
			: base(identifier)
		{
			// A null span gives a fresh span built with false. Otherwise the entity stores a new
			// span built from the given one.
			if (workflowApprovalCycleLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan(false);
			}
			else
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan(workflowApprovalCycleLoadSpan);
			}
		}

		#endregion

		#region Public properties

		public Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan LoadSpan
		{
			get 
			{
				// Recreates a missing span so field states can always be read.
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan(false);
				}
				return loadSpan;
			}
		}
		#region WorkflowGroupGuid

		/// <summary>
		/// The WorkflowGroupGuid property is a System.Guid representation of the 
		/// WORKFLOW_GUID column in the WORKFLOW_APPROVAL_CYCLE table. Default 
		/// value: System.Guid.Empty
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="guid", Justification="Suggested name doesn't exist")]
		virtual public System.Guid WorkflowGroupGuid
		{
			get
			{
				// A new record never loads and reports Guid.Empty until a Guid is assigned.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.WorkflowGroupGuid.Load)
					{
						this.LogLazyLoad();
						loadSpan.WorkflowGroupGuid.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleService.Fill((WorkflowApprovalCycle)this);
				}
				return this.workflowGroupGuid;
			}
			set
			{
				this.VerifyIsEditable();

				System.Guid val = value;

				if (this.IsLoading)
				{
					// A Guid set during a fill is Loaded, not an edit.
					LoadSpan.WorkflowGroupGuid.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Unloaded) ||
					((this.workflowGroupGuid != val)))
				{
					// Guids compare by value, so assigning an equal Guid to a loaded field keeps
					// it Loaded. Any assignment to an unread field marks it Dirty, Guid.Empty
					// included.
					LoadSpan.WorkflowGroupGuid.SetState(LoadSpanState.Dirty);
				}

				this.workflowGroupGuid = val;
			}
		}

		#endregion
		#region Status

		/// <summary>
		/// The Status property is a ApprovalStatus representation of the 
		/// STATUS column in the WORKFLOW_APPROVAL_CYCLE table. Default value: 
		/// ApprovalStatus.Unspecified
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public Fenvolia.cSupport.Entities.ApprovalStatus Status
		{
			get
			{
				// A new record reports ApprovalStatus.Unspecified here without loading.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Status.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Status.Load)
					{
						this.LogLazyLoad();
						loadSpan.Status.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleService.Fill((WorkflowApprovalCycle)this);
				}
				return this.status;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.ApprovalStatus val = value;

				if (this.IsLoading)
				{
					LoadSpan.Status.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Status.State == LoadSpanState.Unloaded) ||
					((this.status != val)))
				{
					// Enum values compare by value, so resetting the same status to a loaded field
					// leaves it Loaded.
					LoadSpan.Status.SetState(LoadSpanState.Dirty);
				}

				this.status = val;
			}
		}

		#endregion
		#region ApprovalCycle

		/// <summary>
		/// The ApprovalCycle property is a strongly-typed ApprovalCycle assigned to this 
		/// entity by way of the ID column. This column is reqired.
		/// </summary>
		/// <remarks>
		/// Accessing this property when it has not yet been loaded may 
		/// cause a lazy load.
		/// </remarks>
		virtual public Fenvolia.cSupport.Entities.ApprovalCycle ApprovalCycle
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalCycle.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ApprovalCycle.Load)
					{
						this.LogLazyLoad();
						LoadSpan.ApprovalCycle.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleService.Fill((WorkflowApprovalCycle)this);
				}

				// A missing link becomes an empty, read-only ApprovalCycle bound to this entity's
				// ApprovalCycle span, so the getter never returns null.
				if (this.approvalCycle == null)
				{
					this.approvalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
					LoadSpan.ApprovalCycle.Merge(this.approvalCycle.LoadSpan);
					this.approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
					this.approvalCycle.SetReadOnly();
				}

				return this.approvalCycle;
			}
			set
			{
				this.VerifyIsEditable();

				Fenvolia.cSupport.Entities.ApprovalCycle val = value;

				if (this.IsLoading)
				{
					LoadSpan.ApprovalCycle.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ApprovalCycle.State == LoadSpanState.Unloaded) ||
					((this.approvalCycle != val)))
				{
					LoadSpan.ApprovalCycle.SetState(LoadSpanState.Dirty);
				}

				// Null is accepted. The next read substitutes a placeholder.
				this.approvalCycle = val;
				if (this.approvalCycle != null)
				{
					// The assigned cycle is rebound to this entity's span unless it already shares
					// it. It is then made read-only for every holder of that object.
					if (this.approvalCycle.LoadSpan != LoadSpan.ApprovalCycle)
					{
						LoadSpan.ApprovalCycle.Merge(this.approvalCycle.LoadSpan);
						this.approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
					}
					this.approvalCycle.SetReadOnly();
				}
			}
		}

		#endregion
		#endregion
		#region Internal/Protected methods
		
		/// <summary>
		/// Stores the given instance itself. Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			else
			{
				this.loadSpan = loadSpan;
			}
		}

		override internal void SetReadOnly()
		{
			base.SetReadOnly();
			// Reads the field directly so making the record read-only never triggers a lazy load
			// of the cycle.
			if (this.approvalCycle != null) this.approvalCycle.SetReadOnly();
		}
		#endregion
	}
}
#pragma warning restore 1591
