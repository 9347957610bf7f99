using System;
using System.Workflow.Activities;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.LocalServcies
{
	/// <summary>
	/// Event data of the answer events of <see cref="IApprovalWorkflowService"/> (approved,
	/// declined, commented, canceled): who answered, who overrode them, and the comment.
	/// </summary>
	[Serializable]
	public class ApprovalResponseEventArgs : ExternalDataEventArgs
	{
		private ApprovalResponse response;

		/// <summary>
		/// Creates the event data of an answer given without an overrider.
		/// </summary>
		/// <param name="workflowId">The workflow instance that receives the event.</param>
		/// <param name="approver">The approver who answered.</param>
		/// <param name="comment">The comment; null is taken as empty.</param>
		public ApprovalResponseEventArgs(Guid workflowId, Approver approver, string comment)
			: this(workflowId, approver, null, comment)
		{
		}

		/// <summary>
		/// Creates the event data of an answer.
		/// </summary>
		/// <param name="workflowId">The workflow instance that receives the event.</param>
		/// <param name="approver">The approver who answered, or on whose behalf the overrider answered.</param>
		/// <param name="overrider">The representative who answered for the approver, or null.</param>
		/// <param name="comment">The comment; null is taken as empty.</param>
		public ApprovalResponseEventArgs(Guid workflowId, Approver approver, Approver overrider, string comment)
			: base(workflowId)
		{
			response = new ApprovalResponse(approver, overrider, comment);
		}

		/// <summary>
		/// Gets the workflow instance id; the same as InstanceId.
		/// </summary>
		public Guid WorkflowId
		{
			get { return InstanceId; }
		}

		/// <summary>
		/// Gets the answer as the workflow passes it back to the local service.
		/// </summary>
		public ApprovalResponse Response
		{
			get { return response; }
		}

		/// <summary>
		/// Gets the approver who answered.
		/// </summary>
		public Approver Approver
		{
			get { return response.Approver; }
		}

		/// <summary>
		/// Gets the representative who answered for the approver, or null.
		/// </summary>
		public Approver Overrider
		{
			get { return response.Overrider; }
		}

		/// <summary>
		/// Gets the comment; never null.
		/// </summary>
		public string Comment
		{
			get { return response.Comment; }
		}
	}
}
