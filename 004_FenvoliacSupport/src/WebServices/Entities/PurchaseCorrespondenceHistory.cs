/*
 * Converts a data-layer purchase correspondence history entry into its web-service form with one
 * explicit cast. Identifier and creation date are copied directly. The entry text is cleaned with
 * HtmlUtility.RemoveInvalidHexValues, the only field changed on the way.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseCorrespondenceHistory : PurchaseCorrespondenceHistoryBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseCorrespondenceHistory(
			Fenvolia.cSupport.Entities.PurchaseCorrespondenceHistory purchaseCorrespondenceHistoryEntity )
		{
			PurchaseCorrespondenceHistory retobj = new PurchaseCorrespondenceHistory();
			
			#region Simple Types

			retobj.Identifier = purchaseCorrespondenceHistoryEntity.Identifier;
			retobj.CreatedDate = purchaseCorrespondenceHistoryEntity.CreatedDate;
			retobj.Entry = HtmlUtility.RemoveInvalidHexValues(purchaseCorrespondenceHistoryEntity.Entry);
			
			#endregion
			
			return retobj;
		}
		#endregion
	}
}
