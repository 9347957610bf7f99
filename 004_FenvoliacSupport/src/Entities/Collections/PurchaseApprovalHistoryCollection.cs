using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseApprovalHistory object.
	/// </summary>
	public class PurchaseApprovalHistoryCollection : EntityList<PurchaseApprovalHistory, PurchaseApprovalHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseApprovalHistoryCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.PurchaseApprovalHistory objects to a collection of Entities.PurchaseApprovalHistory objects.
        /// </summary>
        public static PurchaseApprovalHistoryCollection ConvertFromApiList(List<ApiEntities.PurchaseApprovalHistory> apiPurchaseApprovalHistoryList)
        {
            // A new collection is built on every call, so the list passed in is only read and
            // never changed.
            PurchaseApprovalHistoryCollection c = new PurchaseApprovalHistoryCollection();

            // A null list throws once the loop starts; an empty list returns an empty collection.
            foreach (ApiEntities.PurchaseApprovalHistory obj in apiPurchaseApprovalHistoryList)
            {
                // The cast relies on a conversion declared between the API type and this entity
                // type. Order and count are kept, duplicates included.
                c.Add((PurchaseApprovalHistory)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this PurchaseApprovalHistory collection to a List of Api.Entities.PurchaseApprovalHistory objects.
        /// </summary>
        public static List<ApiEntities.PurchaseApprovalHistory> ConvertToApiList(PurchaseApprovalHistoryCollection PurchaseApprovalHistoryCollection )
        {
            System.Collections.Generic.List<ApiEntities.PurchaseApprovalHistory> c = new System.Collections.Generic.List<ApiEntities.PurchaseApprovalHistory>();

            // A null collection throws here; each entity yields exactly one API item, in the same
            // order.
            foreach (PurchaseApprovalHistory obj in PurchaseApprovalHistoryCollection)
            {
                c.Add((ApiEntities.PurchaseApprovalHistory)obj);
            }

            return c;
        }
	}
}
