namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// How an approval request reached the approver. PendingApprovalRequestService stores it as
	/// its int value, and the approval reminder handler sends each reminder the same way.
	/// </summary>
	public enum ApprovalRequestDeliveryMethod
	{
		Email = 0,
		Page = 1
	}
}
