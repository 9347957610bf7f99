/*
 * Converts a data-layer purchase audit history entry into its web-service form with one explicit
 * cast. Identifier and creation date are copied directly. The entry text passes through
 * HtmlUtility.RemoveInvalidHexValues first.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseAuditHistory : PurchaseAuditHistoryBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseAuditHistory(
			Fenvolia.cSupport.Entities.PurchaseAuditHistory purchaseAuditHistoryEntity )
		{
			PurchaseAuditHistory retobj = new PurchaseAuditHistory();
			
			#region Simple Types

			retobj.Identifier = purchaseAuditHistoryEntity.Identifier;
			retobj.CreatedDate = purchaseAuditHistoryEntity.CreatedDate;
			retobj.Entry = HtmlUtility.RemoveInvalidHexValues(purchaseAuditHistoryEntity.Entry);
			
			#endregion
			
			return retobj;
		}
		#endregion
	}
}
