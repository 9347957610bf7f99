/*
 * Converts a data-layer purchase customer work history entry into its web-service form with one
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
	public class PurchaseCustomerWorkHistory : PurchaseCustomerWorkHistoryBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseCustomerWorkHistory(
			Fenvolia.cSupport.Entities.PurchaseCustomerWorkHistory purchaseCustomerWorkHistoryEntity )
		{
			PurchaseCustomerWorkHistory retobj = new PurchaseCustomerWorkHistory();
			
			#region Simple Types

			retobj.Identifier = purchaseCustomerWorkHistoryEntity.Identifier;
			retobj.CreatedDate = purchaseCustomerWorkHistoryEntity.CreatedDate;
			retobj.Entry = HtmlUtility.RemoveInvalidHexValues(purchaseCustomerWorkHistoryEntity.Entry);
			
			#endregion
			
			return retobj;
		}
		#endregion
	}
}
