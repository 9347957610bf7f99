using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// One approval cycle as the approval workflow runs it. c.Support sends only the identifier of
	/// the <see cref="Fenvolia.cSupport.Entities.ApprovalCycle"/> with the context; the workflow
	/// host fills in the workflow id, and the local service fills in the name, method, verdict
	/// counts and approvers when the cycle is initialized.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public class ApprovalCycle
	{
		private int identifier;
		private Guid workflowId = Guid.Empty;
		private ApprovalContext context = ApprovalContext.Incident;
		private int contextId;
		private string name = string.Empty;
		private ApprovalMethod notificationOrderType = ApprovalMethod.Serial;
		private int numberOfVerdictsToApprove;
		private int numberOfVerdictsToDecline;
		private DateTime dateInitialized = DateTime.MinValue;
		private Approvers approvers;
		private Approvers pendingApprovers;

		#region Constructors

		/// <summary>
		/// Creates a cycle with identifier 0.
		/// </summary>
		public ApprovalCycle()
			: this(0)
		{
		}

		/// <summary>
		/// Creates a cycle for the approval cycle entity with the given identifier.
		/// </summary>
		/// <param name="identifier">Identifier of the c.Support approval cycle.</param>
		public ApprovalCycle(int identifier)
		{
			this.identifier = identifier;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the identifier of the c.Support approval cycle this cycle runs.
		/// </summary>
		[DataMember]
		public int Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		/// <summary>
		/// Gets or sets the instance id of the workflow that runs this cycle. It is
		/// <see cref="Guid.Empty"/> until the workflow is started, or, for appended cycles, set by
		/// the caller to the running workflow's id.
		/// </summary>
		[DataMember]
		public Guid WorkflowId
		{
			get { return workflowId; }
			set { workflowId = value; }
		}

		/// <summary>
		/// Gets or sets the kind of work item the cycle approves.
		/// </summary>
		[DataMember]
		public ApprovalContext Context
		{
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Gets or sets the identifier of the incident, change or purchase named by
		/// <see cref="Context"/>.
		/// </summary>
		[DataMember]
		public int ContextId
		{
			get { return contextId; }
			set { contextId = value; }
		}

		/// <summary>
		/// Gets or sets the cycle's name, used in history entries. Never null: a null value, or a
		/// name missing from a deserialized cycle, reads as empty.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return name == null ? string.Empty : name; }
			set { name = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Gets or sets whether the approvers are asked one after another or all at once.
		/// </summary>
		[DataMember]
		public ApprovalMethod NotificationOrderType
		{
			get { return notificationOrderType; }
			set { notificationOrderType = value; }
		}

		/// <summary>
		/// Gets or sets how many approvals end the cycle as approved.
		/// </summary>
		[DataMember]
		public int NumberOfVerdictsToApprove
		{
			get { return numberOfVerdictsToApprove; }
			set { numberOfVerdictsToApprove = value; }
		}

		/// <summary>
		/// Gets or sets how many declines end the cycle as declined.
		/// </summary>
		[DataMember]
		public int NumberOfVerdictsToDecline
		{
			get { return numberOfVerdictsToDecline; }
			set { numberOfVerdictsToDecline = value; }
		}

		/// <summary>
		/// Gets or sets when the cycle was initialized; <see cref="DateTime.MinValue"/> before.
		/// </summary>
		[DataMember]
		public DateTime DateInitialized
		{
			get { return dateInitialized; }
			set { dateInitialized = value; }
		}

		/// <summary>
		/// Gets or sets all approvers of the cycle, in sequence order. The getter never returns
		/// null: an empty list is created on first read.
		/// </summary>
		[DataMember]
		public Approvers Approvers
		{
			get
			{
				if (approvers == null)
				{
					approvers = new Approvers();
				}
				return approvers;
			}
			set { approvers = value; }
		}

		/// <summary>
		/// Gets or sets the approvers who have not answered yet. For a serial cycle the first entry
		/// is the approver being asked now. The getter never returns null: an empty list is created
		/// on first read.
		/// </summary>
		[DataMember]
		public Approvers PendingApprovers
		{
			get
			{
				if (pendingApprovers == null)
				{
					pendingApprovers = new Approvers();
				}
				return pendingApprovers;
			}
			set { pendingApprovers = value; }
		}

		#endregion
	}
}
