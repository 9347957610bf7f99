/*
 * Recipients take power-of-two values so several can be OR-ed into one int; for example,
 * Author|Customer is 3.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum SLANotificationRecipient
	{
		None = 0,
		Author = 1,
		Customer = 2,
		CurrentAssigneeEmail = 4,
		CurrentAssigneePager = 8,
		CurrentAssignee1stMgr = 16,
		CurrentAssignee2ndMgr = 32,
		PreviousAssigneeEmail = 64,
		PreviousAssigneePager = 128,
		PreviousAssignee1stMgr = 256,
		PreviousAssignee2ndMgr = 512
	}
}
