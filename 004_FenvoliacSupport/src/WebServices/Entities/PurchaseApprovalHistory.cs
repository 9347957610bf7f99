/*
 * Converts a data-layer purchase approval history entry into its web-service form with one
 * explicit cast. Identifier and creation date are copied directly. The entry text is cleaned with
 * HtmlUtility.RemoveInvalidHexValues before it is stored.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseApprovalHistory : PurchaseApprovalHistoryBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseApprovalHistory(
			Fenvolia.cSupport.Entities.PurchaseApprovalHistory purchaseApprovalHistoryEntity )
		{
			PurchaseApprovalHistory retobj = new PurchaseApprovalHistory();
			
			#region Simple Types

			retobj.Identifier = purchaseApprovalHistoryEntity.Identifier;
			retobj.CreatedDate = purchaseApprovalHistoryEntity.CreatedDate;
			retobj.Entry = HtmlUtility.RemoveInvalidHexValues(purchaseApprovalHistoryEntity.Entry);
			
			#endregion
			
			return retobj;
		}
		#endregion
	}
}
