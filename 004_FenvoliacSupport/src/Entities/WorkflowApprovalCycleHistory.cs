using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Business entity for one approval-cycle history entry. It is built from its web-service
	/// counterpart by the explicit conversion below.
	/// </summary>
	public class WorkflowApprovalCycleHistory : Generated.WorkflowApprovalCycleHistoryBase
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowApprovalCycleHistory"/> class.
		/// </summary>
		public WorkflowApprovalCycleHistory() : base(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowApprovalCycleHistory"/> class by the number of the Primary Key.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		public WorkflowApprovalCycleHistory(Int32 identifier) : base(identifier, new WorkflowApprovalCycleHistoryLoadSpan(false))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowApprovalCycleHistory"/> class by the number of the primary key
		/// and the specified load span.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		/// <param name="workflowApprovalCycleHistoryLoadSpan">The load span.</param>
		public WorkflowApprovalCycleHistory(Int32 identifier, WorkflowApprovalCycleHistoryLoadSpan workflowApprovalCycleHistoryLoadSpan) : base(identifier, workflowApprovalCycleHistoryLoadSpan)
		{
		}

		#endregion

		#region Explicit Conversion

		/// <summary>
		/// Performs an explicit conversion from <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/> 
		/// to <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory"/>.
		/// </summary>
		/// <param name="apiWorkflowApprovalCycleHistory">The API entity instance.</param>
		/// <returns>
		/// The result of the conversion.
		/// </returns>
		public static explicit operator WorkflowApprovalCycleHistory(Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory apiWorkflowApprovalCycleHistory)
		{
			// The argument is dereferenced without a null check, so it must not be null.
			// Referenced entities are rebuilt as new instances that carry only the identifier. No
			// other fields of the referenced objects are copied.
			WorkflowApprovalCycleHistory newWorkflowApprovalCycleHistory = new WorkflowApprovalCycleHistory(apiWorkflowApprovalCycleHistory.Identifier);
			newWorkflowApprovalCycleHistory.IsAfter = apiWorkflowApprovalCycleHistory.IsAfter;
			newWorkflowApprovalCycleHistory.Synopsis = apiWorkflowApprovalCycleHistory.Synopsis;
			// An identifier of zero or less counts as no reference and leaves the property null.
			// ValidateIdentifier rejects the same range, and zero is what the parameterless
			// constructors pass to their base.
			if (apiWorkflowApprovalCycleHistory.WorkflowApprovalCycle != null && apiWorkflowApprovalCycleHistory.WorkflowApprovalCycle.Identifier > 0)
			{
				newWorkflowApprovalCycleHistory.WorkflowApprovalCycle = new WorkflowApprovalCycle(apiWorkflowApprovalCycleHistory.WorkflowApprovalCycle.Identifier);
			}
			else
			{
				newWorkflowApprovalCycleHistory.WorkflowApprovalCycle = null;
			}
			// At most one of the incident, change and purchase entries is expected here. Each is
			// still converted on its own, so several can be set at once.
			if (apiWorkflowApprovalCycleHistory.IncidentApprovalHistoryEntry != null && apiWorkflowApprovalCycleHistory.IncidentApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowApprovalCycleHistory.IncidentApprovalHistoryEntry = new IncidentApprovalHistory(apiWorkflowApprovalCycleHistory.IncidentApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowApprovalCycleHistory.IncidentApprovalHistoryEntry = null;
			}
			if (apiWorkflowApprovalCycleHistory.ChangeApprovalHistoryEntry != null && apiWorkflowApprovalCycleHistory.ChangeApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowApprovalCycleHistory.ChangeApprovalHistoryEntry = new ChangeApprovalHistory(apiWorkflowApprovalCycleHistory.ChangeApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowApprovalCycleHistory.ChangeApprovalHistoryEntry = null;
			}
			if (apiWorkflowApprovalCycleHistory.PurchaseApprovalHistoryEntry != null && apiWorkflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowApprovalCycleHistory.PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(apiWorkflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowApprovalCycleHistory.PurchaseApprovalHistoryEntry = null;
			}
			return newWorkflowApprovalCycleHistory;
		}
		
		#endregion
		
		#region Override Methods

		/// <summary>
		/// Sets the instance of this class to read-only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only forwards to the base, because this entity holds no collection of its own to
			// mark read-only.
			base.SetReadOnly();
		}
		
		#endregion
	}
}
