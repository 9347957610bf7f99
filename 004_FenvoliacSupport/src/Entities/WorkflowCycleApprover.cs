using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Business entity for one approver in a workflow approval cycle. Its history entries are
	/// loaded lazily through the load span.
	/// </summary>
	public class WorkflowCycleApprover : Generated.WorkflowCycleApproverBase
	{
		#region Instance Properties (Dynamic)
		
		/// <summary>
		/// Gets or sets a list of <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory"/> entities.
		/// </summary>
		/// <value>
		/// A list of <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory"/> entities.
		/// </value>
		protected WorkflowCycleApproverHistoryCollection workflowCycleApproverHistoryEntries;
		/// <summary>
		/// The getter never returns null. If nothing was loaded or assigned, it creates an empty
		/// collection that shares the entity's load span.
		/// </summary>
		public WorkflowCycleApproverHistoryCollection WorkflowCycleApproverHistoryEntries
		{
			get
			{
				// Lazy loading happens only for a persisted entity that is not being filled. A new
				// entity has nothing stored, and during a fill the loader assigns the collection
				// itself.
				if(!this.IsLoading && !this.IsNew)
				{
					if(this.LoadSpan.WorkflowCycleApproverHistoryEntries.State == LoadSpanState.Unloaded)
					{
						// The load flag is switched on so that Fill includes the history entries.
						// The lazy load is logged only when the span had not already asked for
						// them.
						if(!this.LoadSpan.WorkflowCycleApproverHistoryEntries.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.WorkflowCycleApproverHistoryEntries.Load = true;
						}
						WorkflowCycleApproverService.Fill(this);
					}
				}
				// The collection's own span is merged into the entity's span and then replaced by
				// it. After that, one span object tracks the state for both.
				if(this.workflowCycleApproverHistoryEntries == null)
				{
					this.workflowCycleApproverHistoryEntries = new WorkflowCycleApproverHistoryCollection();
					this.LoadSpan.WorkflowCycleApproverHistoryEntries.Merge(this.workflowCycleApproverHistoryEntries.LoadSpan);
					this.workflowCycleApproverHistoryEntries.LoadSpan = this.LoadSpan.WorkflowCycleApproverHistoryEntries;
					this.workflowCycleApproverHistoryEntries.IsListItemsReadOnly = true;
					if(this.IsReadOnly)
					{
						this.workflowCycleApproverHistoryEntries.IsReadOnly = true;
					}
				}
				return this.workflowCycleApproverHistoryEntries;
			}
			set
			{
				// This check runs before any load-span state or field changes.
				this.VerifyIsEditable();
				WorkflowCycleApproverHistoryCollection newWorkflowCycleApproverHistoryEntries = value;
				// While loading, an assignment marks the span Loaded. Otherwise the span becomes
				// Dirty if it was Unloaded or a different collection is assigned. Reassigning the
				// same instance to a loaded span keeps its state.
				if(this.IsLoading)
				{
					this.LoadSpan.WorkflowCycleApproverHistoryEntries.SetState(LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.WorkflowCycleApproverHistoryEntries.State == LoadSpanState.Unloaded || this.workflowCycleApproverHistoryEntries != newWorkflowCycleApproverHistoryEntries)
				{
					this.LoadSpan.WorkflowCycleApproverHistoryEntries.SetState(LoadSpanState.Dirty);
				}
				this.workflowCycleApproverHistoryEntries = newWorkflowCycleApproverHistoryEntries;
				if(this.workflowCycleApproverHistoryEntries != null)
				{
					// The merge is skipped when the collection already carries this span, so a
					// span is never merged into itself.
					if(this.workflowCycleApproverHistoryEntries.LoadSpan != this.LoadSpan.WorkflowCycleApproverHistoryEntries)
					{
						this.LoadSpan.WorkflowCycleApproverHistoryEntries.Merge(this.workflowCycleApproverHistoryEntries.LoadSpan);
						this.workflowCycleApproverHistoryEntries.LoadSpan = this.LoadSpan.WorkflowCycleApproverHistoryEntries;
					}
					this.workflowCycleApproverHistoryEntries.IsListItemsReadOnly = true;
					if(this.IsReadOnly)
					{
						this.workflowCycleApproverHistoryEntries.IsReadOnly = true;
					}
				}
			}
		}
		#endregion
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApprover"/> class.
		/// </summary>
		public WorkflowCycleApprover() : base(0) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApprover"/> class by the number of the Primary Key.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		public WorkflowCycleApprover(Int32 identifier) : base(identifier, new WorkflowCycleApproverLoadSpan(false)) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApprover"/> class by the number of the primary key
		/// and the specified load span.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		/// <param name="workflowCycleApproverLoadSpan">The load span.</param>
		public WorkflowCycleApprover(Int32 identifier, WorkflowCycleApproverLoadSpan workflowCycleApproverLoadSpan) : base(identifier, workflowCycleApproverLoadSpan) {}
		#endregion
		#region Explicit Conversion
		
		/// <summary>
		/// Performs an explicit conversion from <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/> 
		/// to <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/>.
		/// </summary>
		/// <param name="apiWorkflowCycleApprover">The API entity instance.</param>
		/// <returns>
		/// The result of the conversion.
		/// </returns>
		public static explicit operator WorkflowCycleApprover(Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover apiWorkflowCycleApprover)
		{
			WorkflowCycleApprover newWorkflowCycleApprover = new WorkflowCycleApprover(apiWorkflowCycleApprover.Identifier);
			// This is a numeric cast between the two enums, so their values must line up. An
			// undefined number is kept as it is, without an error.
			newWorkflowCycleApprover.Status = (ApprovalStatus)(int)apiWorkflowCycleApprover.Status;
			if (apiWorkflowCycleApprover.WorkflowApprovalCycle != null && apiWorkflowCycleApprover.WorkflowApprovalCycle.Identifier > 0)
			{
				newWorkflowCycleApprover.WorkflowApprovalCycle = new WorkflowApprovalCycle(apiWorkflowCycleApprover.WorkflowApprovalCycle.Identifier);
			}
			else
			{
				newWorkflowCycleApprover.WorkflowApprovalCycle = null;
			}
			if (apiWorkflowCycleApprover.Customer != null && apiWorkflowCycleApprover.Customer.Identifier > 0)
			{
				newWorkflowCycleApprover.Customer = new Customer(apiWorkflowCycleApprover.Customer.Identifier);
			}
			else
			{
				newWorkflowCycleApprover.Customer = null;
			}
			if (apiWorkflowCycleApprover.Rep != null && apiWorkflowCycleApprover.Rep.Identifier > 0)
			{
				newWorkflowCycleApprover.Rep = new SupportRepresentative(apiWorkflowCycleApprover.Rep.Identifier);
			}
			else
			{
				newWorkflowCycleApprover.Rep = null;
			}
			// A null or empty list leaves the property untouched. A non-empty one is assigned
			// through the setter, which applies the load-span rules.
			if (apiWorkflowCycleApprover.WorkflowCycleApproverHistoryEntries != null && apiWorkflowCycleApprover.WorkflowCycleApproverHistoryEntries.Count > 0)
			{
				newWorkflowCycleApprover.WorkflowCycleApproverHistoryEntries = new WorkflowCycleApproverHistoryCollection();
				foreach (Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory ent in apiWorkflowCycleApprover.WorkflowCycleApproverHistoryEntries)
				{
					// Once the span is no longer Unloaded, these getter calls do not trigger Fill.
					newWorkflowCycleApprover.WorkflowCycleApproverHistoryEntries.Add((WorkflowCycleApproverHistory)ent);
				}
			}
			return newWorkflowCycleApprover;
		}
		
		#endregion
		#region Override Methods
		
		/// <summary>
		/// Sets the instance of this class to read-only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only a collection that already exists is marked here. One created later is made
			// read-only by the getter's IsReadOnly check.
			if (this.workflowCycleApproverHistoryEntries != null)
			{
				this.workflowCycleApproverHistoryEntries.IsReadOnly = true;
			}
		}
		
		#endregion
	}
}
