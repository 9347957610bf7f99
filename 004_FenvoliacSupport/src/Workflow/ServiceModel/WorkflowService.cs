using System;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.ServiceModel
{
	/// <summary>
	/// Provides a WCF wrapper for the workflow service
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class WorkflowService : IWorkflowService
	{
		/// <summary>
		/// Intitializes a new workflow
		/// </summary>
		/// <param name="approvalCycles">Approval cycles</param>
		/// <returns>WorkflowId</returns>
		public Guid Initiate(ApprovalContext context, int contextId, List<ApprovalCycle> approvalCycles)
		{
			// A new instance is created for every call, so the class holds no state, and
			// concurrent calls reach the static host service in parallel. Exceptions are not
			// caught here, so they travel back to the client wrapper.
			return ApprovalWorkflowHostService.InitiateWorkflow(context, contextId, approvalCycles);
		}

		/// <summary>
		/// Appends more approval cycles to the already running workflow
		/// </summary>
		/// <param name="workflowId">Workflow id</param>
		/// <param name="approvalCycles">Approval cycles</param>
		public void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles)
		{
			ApprovalWorkflowHostService.AppendApprovalCycles(workflowId, approvalCycles);
		}

		/// <summary>
		/// Sets the receipt that the current approval top of the stack has been signed.
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver</param>
		/// <param name="overrider">Overrider</param>
		/// <param name="comment">Comment</param>
		public void Approve(Guid workflowId, Approver approver, Approver overrider, string comment)
		{
			// overrider may be null, because the client's shorter overloads send null when there
			// is none.
			ApprovalWorkflowHostService.Approve(workflowId, approver, overrider, comment);
		}

		/// <summary>
		/// Sets the receipt that the current approval has been declined.
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver</param>
		/// <param name="overrider">Overrider</param>
		/// <param name="comment">Comment</param>
		public void Decline(Guid workflowId, Approver approver, Approver overrider, string comment)
		{
			ApprovalWorkflowHostService.Decline(workflowId, approver, overrider, comment);
		}

		/// <summary>
		/// Sets the receipt of a comment for the workflow
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver (Assignor) object</param>
		/// <param name="comment">Comment</param>
		public void Comment(Guid workflowId, Approver approver, string comment)
		{
			// The approver here is the person commenting.
			ApprovalWorkflowHostService.Comment(workflowId, approver, comment);
		}

		/// <summary>
		/// Triggers a cancel event for the workflow
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver (Assignor) object</param>
		/// <param name="comment">Comment</param>
		public void Cancel(Guid workflowId, Approver approver, string comment)
		{
			// Cancellation takes no overrider, only the acting approver and a comment.
			ApprovalWorkflowHostService.Cancel(workflowId, approver, comment);
		}
	}
}
