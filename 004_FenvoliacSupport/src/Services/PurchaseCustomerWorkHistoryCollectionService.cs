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
    /// Gets collections of <see cref="PurchaseCustomerWorkHistoryCollection"/> instances.
    /// </summary>
    public class PurchaseCustomerWorkHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor prevents instances.
        /// </summary>
        private PurchaseCustomerWorkHistoryCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomerWorkHistory"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomerWorkHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomerWorkHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomerWorkHistoryCollection Get(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The using block disposes the provider once the collection has been returned.
            using (PurchaseCustomerWorkHistoryCollectionProvider provider = new PurchaseCustomerWorkHistoryCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomerWorkHistory"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomerWorkHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomerWorkHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomerWorkHistoryCollection Get(EntityQuery query, PurchaseCustomerWorkHistoryLoadSpan loadSpan)
        {
            // The query check runs first, so a null query is reported even when the load span is
            // also invalid.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomerWorkHistoryCollectionProvider provider = new PurchaseCustomerWorkHistoryCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomerWorkHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseCustomerWorkHistoryCollection Get(Purchase purchase, PurchaseCustomerWorkHistoryLoadSpan loadSpan)
        {
            // Number is read without a null check, so a null purchase throws
            // NullReferenceException rather than ArgumentNullException.
            return Get(loadSpan, purchase.Number);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomerWorkHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseCustomerWorkHistoryCollection Get(PurchaseCustomerWorkHistoryLoadSpan loadSpan, string purchaseNumber)
        {
            // Load span first, purchase number second, matching the other history services. The
            // number reaches the provider without any null or empty check.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomerWorkHistoryCollectionProvider provider = new PurchaseCustomerWorkHistoryCollectionProvider())
                return provider.Get(loadSpan, purchaseNumber);
        }

    }
}
