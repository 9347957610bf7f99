using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Business entity for one history entry of a cycle approver. It is built from its web-service
	/// counterpart by the explicit conversion below.
	/// </summary>
	public class WorkflowCycleApproverHistory : Generated.WorkflowCycleApproverHistoryBase
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApproverHistory"/> class.
		/// </summary>
		public WorkflowCycleApproverHistory() : base(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApproverHistory"/> class by the number of the Primary Key.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		public WorkflowCycleApproverHistory(Int32 identifier) : base(identifier, new WorkflowCycleApproverHistoryLoadSpan(false))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowCycleApproverHistory"/> class by the number of the primary key
		/// and the specified load span.
		/// </summary>
		/// <param name="identifier">The number of the primary key.</param>
		/// <param name="workflowCycleApproverHistoryLoadSpan">The load span.</param>
		public WorkflowCycleApproverHistory(Int32 identifier, WorkflowCycleApproverHistoryLoadSpan workflowCycleApproverHistoryLoadSpan) : base(identifier, workflowCycleApproverHistoryLoadSpan)
		{
		}

		#endregion

		#region Explicit Conversion

		/// <summary>
		/// Performs an explicit conversion from <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/> 
		/// to <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory"/>.
		/// </summary>
		/// <param name="apiWorkflowCycleApproverHistory">The API entity instance.</param>
		/// <returns>
		/// The result of the conversion.
		/// </returns>
		public static explicit operator WorkflowCycleApproverHistory(Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory apiWorkflowCycleApproverHistory)
		{
			// The argument is dereferenced without a null check, so it must not be null.
			// References become new instances that carry only the identifier, so none of their
			// other data is carried over.
			WorkflowCycleApproverHistory newWorkflowCycleApproverHistory = new WorkflowCycleApproverHistory(apiWorkflowCycleApproverHistory.Identifier);
			newWorkflowCycleApproverHistory.Synopsis = apiWorkflowCycleApproverHistory.Synopsis;
			// An identifier of zero or less counts as no reference and stores null. This matches
			// the range that ValidateIdentifier rejects.
			if (apiWorkflowCycleApproverHistory.WorkflowCycleApprover != null && apiWorkflowCycleApproverHistory.WorkflowCycleApprover.Identifier > 0)
			{
				newWorkflowCycleApproverHistory.WorkflowCycleApprover = new WorkflowCycleApprover(apiWorkflowCycleApproverHistory.WorkflowCycleApprover.Identifier);
			}
			else
			{
				newWorkflowCycleApproverHistory.WorkflowCycleApprover = null;
			}
			// The incident, change and purchase entries are converted independently. Any
			// combination of them may end up set.
			if (apiWorkflowCycleApproverHistory.IncidentApprovalHistoryEntry != null && apiWorkflowCycleApproverHistory.IncidentApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowCycleApproverHistory.IncidentApprovalHistoryEntry = new IncidentApprovalHistory(apiWorkflowCycleApproverHistory.IncidentApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowCycleApproverHistory.IncidentApprovalHistoryEntry = null;
			}
			if (apiWorkflowCycleApproverHistory.ChangeApprovalHistoryEntry != null && apiWorkflowCycleApproverHistory.ChangeApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowCycleApproverHistory.ChangeApprovalHistoryEntry = new ChangeApprovalHistory(apiWorkflowCycleApproverHistory.ChangeApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowCycleApproverHistory.ChangeApprovalHistoryEntry = null;
			}
			if (apiWorkflowCycleApproverHistory.PurchaseApprovalHistoryEntry != null && apiWorkflowCycleApproverHistory.PurchaseApprovalHistoryEntry.Identifier > 0)
			{
				newWorkflowCycleApproverHistory.PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(apiWorkflowCycleApproverHistory.PurchaseApprovalHistoryEntry.Identifier);
			}
			else
			{
				newWorkflowCycleApproverHistory.PurchaseApprovalHistoryEntry = null;
			}
			return newWorkflowCycleApproverHistory;
		}
		
		#endregion
		
		#region Override Methods

		/// <summary>
		/// Sets the instance of this class to read-only mode.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only forwards to the base, because this entity holds no collection to mark
			// read-only.
			base.SetReadOnly();
		}
		
		#endregion
	}
}
