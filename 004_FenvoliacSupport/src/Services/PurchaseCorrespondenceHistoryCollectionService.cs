using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
    /// Gets collections of <see cref="PurchaseCorrespondenceHistoryCollection"/> instances.
    /// </summary>
    public class PurchaseCorrespondenceHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Static-only class; the private constructor keeps callers from creating an instance.
        /// </summary>
        private PurchaseCorrespondenceHistoryCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCorrespondenceHistory"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCorrespondenceHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCorrespondenceHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCorrespondenceHistoryCollection Get(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed as soon as the result is returned from the using block.
            using (PurchaseCorrespondenceHistoryCollectionProvider provider = new PurchaseCorrespondenceHistoryCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCorrespondenceHistory"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCorrespondenceHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCorrespondenceHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCorrespondenceHistoryCollection Get(EntityQuery query, PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            // The query is rejected before the load span is validated, so its
            // ArgumentNullException wins when both are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCorrespondenceHistoryCollectionProvider provider = new PurchaseCorrespondenceHistoryCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCorrespondenceHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseCorrespondenceHistoryCollection Get(Purchase purchase, PurchaseCorrespondenceHistoryLoadSpan loadSpan)
        {
            // A null purchase fails with NullReferenceException on Number; there is no
            // ArgumentNullException for it.
            return Get(loadSpan, purchase.Number);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCorrespondenceHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseCorrespondenceHistoryCollection Get(PurchaseCorrespondenceHistoryLoadSpan loadSpan, string purchaseNumber)
        {
            // The load span comes before the purchase number, the reverse of the attachment
            // service's overload. The number is not checked for null or empty.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCorrespondenceHistoryCollectionProvider provider = new PurchaseCorrespondenceHistoryCollectionProvider())
                return provider.Get(loadSpan, purchaseNumber);
        }

    }
}
