using System;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.ServiceModel
{
	/// <summary>
	/// The WCF contract of the approval workflow service. <see cref="WorkflowService"/> implements
	/// it in the agent service that hosts the workflow runtime; <see cref="WorkflowServiceClient"/>
	/// calls it from c.Support through the endpoint "NetNamedPipeBinding_IWorkflowService".
	/// </summary>
	[ServiceContract(Namespace = "http://fenvolia.example/workflow/")]
	public interface IWorkflowService
	{
		/// <summary>
		/// Starts a new approval workflow for a work item.
		/// </summary>
		/// <param name="context">The kind of work item.</param>
		/// <param name="contextId">The work item's identifier.</param>
		/// <param name="approvalCycles">The approval cycles to run, in order.</param>
		/// <returns>The new workflow's instance id.</returns>
		[OperationContract]
		Guid Initiate(ApprovalContext context, int contextId, List<ApprovalCycle> approvalCycles);

		/// <summary>
		/// Appends approval cycles to a running workflow.
		/// </summary>
		/// <param name="workflowId">The running workflow's instance id.</param>
		/// <param name="approvalCycles">The approval cycles to append.</param>
		[OperationContract]
		void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles);

		/// <summary>
		/// Records an approval.
		/// </summary>
		/// <param name="workflowId">The workflow's instance id.</param>
		/// <param name="approver">The approver.</param>
		/// <param name="overrider">The representative answering for the approver, or null.</param>
		/// <param name="comment">The comment.</param>
		[OperationContract]
		void Approve(Guid workflowId, Approver approver, Approver overrider, string comment);

		/// <summary>
		/// Records a decline.
		/// </summary>
		/// <param name="workflowId">The workflow's instance id.</param>
		/// <param name="approver">The approver.</param>
		/// <param name="overrider">The representative answering for the approver, or null.</param>
		/// <param name="comment">The comment.</param>
		[OperationContract]
		void Decline(Guid workflowId, Approver approver, Approver overrider, string comment);

		/// <summary>
		/// Records a comment.
		/// </summary>
		/// <param name="workflowId">The workflow's instance id.</param>
		/// <param name="approver">The person commenting.</param>
		/// <param name="comment">The comment.</param>
		[OperationContract]
		void Comment(Guid workflowId, Approver approver, string comment);

		/// <summary>
		/// Cancels the workflow.
		/// </summary>
		/// <param name="workflowId">The workflow's instance id.</param>
		/// <param name="approver">The person cancelling.</param>
		/// <param name="comment">The comment.</param>
		[OperationContract]
		void Cancel(Guid workflowId, Approver approver, string comment);
	}
}
