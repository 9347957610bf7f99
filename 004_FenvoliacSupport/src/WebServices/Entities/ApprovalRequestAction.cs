using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ApprovalRequestAction (the action an approver takes
	/// on a request); the services cast it through int, so the values are those of the entity.
	/// </summary>
	public enum ApprovalRequestAction
	{
		Null = -1,
		Approve = 0,
		Decline = 1,
		Comment = 2,
		Cancel = 4
	}
}
