using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.LocalServcies
{
	/// <summary>
	/// The local service between c.Support and the approval workflow. The events carry what
	/// happens in c.Support (initiation, answers, cancellation) into the workflow; the methods are
	/// what the workflow asks c.Support to do (initialize a cycle, send invitations, apply the
	/// outcome of an answer).
	/// </summary>
	/// <remarks>
	/// The workflow runtime's data exchange service registers the implementation through this
	/// interface, so every event is raised with event data derived from ExternalDataEventArgs and
	/// the workflow instance id as the instance.
	/// </remarks>
	[ExternalDataExchange]
	public interface IApprovalWorkflowService
	{
		#region Events

		/// <summary>
		/// Raised when approval cycles start a new workflow.
		/// </summary>
		event EventHandler<ApprovalInitializeEventArgs> Initiated;

		/// <summary>
		/// Raised when approval cycles are appended to a running workflow.
		/// </summary>
		event EventHandler<ApprovalInitializeEventArgs> ApprovalCyclesAppended;

		/// <summary>
		/// Raised when an approver approves.
		/// </summary>
		event EventHandler<ApprovalResponseEventArgs> Approved;

		/// <summary>
		/// Raised when an approver declines.
		/// </summary>
		event EventHandler<ApprovalResponseEventArgs> Declined;

		/// <summary>
		/// Raised when an approver comments without answering.
		/// </summary>
		event EventHandler<ApprovalResponseEventArgs> Commented;

		/// <summary>
		/// Raised when the approval is cancelled.
		/// </summary>
		event EventHandler<ApprovalResponseEventArgs> Canceled;

		#endregion

		#region Inbound

		/// <summary>
		/// Raises <see cref="Initiated"/> for the workflow of the first cycle.
		/// </summary>
		/// <param name="approval">The cycles, each carrying the workflow id.</param>
		void Initiate(List<ApprovalCycle> approval);

		/// <summary>
		/// Raises <see cref="ApprovalCyclesAppended"/> for a running workflow.
		/// </summary>
		/// <param name="workflowId">The running workflow's instance id.</param>
		/// <param name="approvalCycles">The cycles to append.</param>
		void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles);

		/// <summary>
		/// Raises <see cref="Approved"/>.
		/// </summary>
		void Approve(Guid workflowId, Approver approver, Approver overrider, string comment);

		/// <summary>
		/// Raises <see cref="Declined"/>.
		/// </summary>
		void Decline(Guid workflowId, Approver approver, Approver overrider, string comment);

		/// <summary>
		/// Raises <see cref="Commented"/>.
		/// </summary>
		void Comment(Guid workflowId, Approver approver, string comment);

		/// <summary>
		/// Raises <see cref="Canceled"/>.
		/// </summary>
		void Cancel(Guid workflowId, Approver approver, string comment);

		#endregion

		#region Outbound

		/// <summary>
		/// Fills the cycle from its c.Support approval cycle, makes it the work item's current
		/// cycle and sets its pending approvers.
		/// </summary>
		/// <param name="approvalCycle">The cycle to initialize; filled in place.</param>
		/// <param name="index">Position of the cycle in the workflow; 0 for the first.</param>
		void IntitializeApprovalCycle(ref ApprovalCycle approvalCycle, int index);

		/// <summary>
		/// Invites every pending approver of a concurrent cycle.
		/// </summary>
		void SendConcurrentInvitations(ApprovalCycle approvalCycle);

		/// <summary>
		/// Invites the first pending approver of a serial cycle.
		/// </summary>
		void SendSerialInvitation(ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies an approval that does not yet end the cycle.
		/// </summary>
		void PerformApprovalActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies the approval that ends the cycle as approved.
		/// </summary>
		void PerformFinalApprovalActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies a decline that does not yet end the cycle.
		/// </summary>
		void PerformDeclineActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies the decline that ends the cycle as declined.
		/// </summary>
		void PerformFinalDeclineActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies a comment.
		/// </summary>
		void PerformCommentActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Applies a cancellation.
		/// </summary>
		void PerformCancellationActions(ApprovalResponse response, ApprovalCycle approvalCycle);

		/// <summary>
		/// Called when a cycle has ended as approved.
		/// </summary>
		void PerformApprovalFinalization(ApprovalCycle approvalCycle);

		/// <summary>
		/// Called when a cycle has ended as declined.
		/// </summary>
		void PerformDeclineFinalization(ApprovalCycle approvalCycle);

		/// <summary>
		/// Called when a cycle has ended by cancellation.
		/// </summary>
		void PerformCancelFinalization(ApprovalCycle approvalCycle);

		/// <summary>
		/// Called when the workflow ends.
		/// </summary>
		void PerformFinalization();

		#endregion
	}
}
