using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.LocalServcies
{
	/// <summary>
	/// Event data of <see cref="IApprovalWorkflowService.Initiated"/> and
	/// <see cref="IApprovalWorkflowService.ApprovalCyclesAppended"/>: the approval cycles for the
	/// workflow instance.
	/// </summary>
	[Serializable]
	public class ApprovalInitializeEventArgs : ExternalDataEventArgs
	{
		private List<ApprovalCycle> approvalCycles;

		/// <summary>
		/// Creates the event data for the given workflow instance.
		/// </summary>
		/// <param name="workflowId">The workflow instance that receives the event.</param>
		/// <param name="approvalCycles">The cycles to run; null gives an empty list.</param>
		public ApprovalInitializeEventArgs(Guid workflowId, List<ApprovalCycle> approvalCycles)
			: base(workflowId)
		{
			this.approvalCycles = approvalCycles == null ? new List<ApprovalCycle>() : approvalCycles;
		}

		/// <summary>
		/// Gets the workflow instance id; the same as InstanceId.
		/// </summary>
		public Guid WorkflowId
		{
			get { return InstanceId; }
		}

		/// <summary>
		/// Gets the approval cycles, in the order they run.
		/// </summary>
		public List<ApprovalCycle> ApprovalCycles
		{
			get { return approvalCycles; }
		}
	}
}
