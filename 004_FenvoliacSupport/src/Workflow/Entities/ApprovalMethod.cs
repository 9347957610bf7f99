using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Workflow.Entities
{
	/// <summary>
	/// How the approvers of a cycle are asked. It mirrors
	/// <see cref="Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType"/> on the workflow
	/// side of the service boundary.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvolia.example/workflow/")]
	public enum ApprovalMethod
	{
		/// <summary>
		/// One approver at a time, in sequence order; every approver must approve and a single
		/// decline declines the cycle.
		/// </summary>
		[EnumMember]
		Serial = 0,

		/// <summary>
		/// All approvers are invited at once; the cycle's verdict counts decide the outcome.
		/// </summary>
		[EnumMember]
		Concurrent = 1
	}
}
