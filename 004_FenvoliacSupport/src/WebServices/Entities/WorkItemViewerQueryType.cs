using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.WorkItemViewerQueryType; EudPortalComponent converts through the entity's int value.
	/// </summary>
	public enum WorkItemViewerQueryType
	{
		Null = -1,
		Changes = 1,
		ChangesPendingMyApproval = 2,
		Incidents = 3,
		IncidentsPendingMyApproval = 4,
		Problems = 5,
		Purchases = 6,
		PurchaseRequestsPendingMyApproval = 7
	}
}
