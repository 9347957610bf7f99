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
    /// Gets collections of <see cref="PurchaseAuditHistoryCollection"/> instances.
    /// </summary>
    public class PurchaseAuditHistoryCollectionService : ServiceBase
    {
        /// <summary>
        /// Static-only class; the private constructor prevents instances.
        /// </summary>
        private PurchaseAuditHistoryCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAuditHistory"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAuditHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAuditHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAuditHistoryCollection Get(PurchaseAuditHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The using block disposes the provider once the result has been returned.
            using (PurchaseAuditHistoryCollectionProvider provider = new PurchaseAuditHistoryCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAuditHistory"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAuditHistory"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAuditHistory"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAuditHistoryCollection Get(EntityQuery query, PurchaseAuditHistoryLoadSpan loadSpan)
        {
            // A null query is rejected before the load span is validated, so it is the error
            // reported when both are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseAuditHistoryCollectionProvider provider = new PurchaseAuditHistoryCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAuditHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseAuditHistoryCollection Get(Purchase purchase, PurchaseAuditHistoryLoadSpan loadSpan)
        {
            // Reading Number on a null purchase throws NullReferenceException; no
            // ArgumentNullException is raised for it.
            return Get(loadSpan, purchase.Number);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAuditHistory"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseAuditHistoryCollection Get(PurchaseAuditHistoryLoadSpan loadSpan, string purchaseNumber)
        {
            // The load span comes first here, unlike the query overload, so this overload and
            // Get(EntityQuery, ...) never share an argument list. The purchase number is passed on
            // unchecked.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseAuditHistoryCollectionProvider provider = new PurchaseAuditHistoryCollectionProvider())
                return provider.Get(loadSpan, purchaseNumber);
        }
    }
}
