using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
    /// Gets collections of <see cref="PurchaseProductCollection"/> instances.
    /// </summary>
    public class PurchaseProductCollectionService : ServiceBase
    {
        /// <summary>
        /// Static-only class; the private constructor prevents instances.
        /// </summary>
        private PurchaseProductCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseProduct"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseProduct"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseProduct"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseProductCollection Get(PurchaseProductLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseProduct"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseProduct"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseProduct"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseProductCollection Get(EntityQuery query, PurchaseProductLoadSpan loadSpan)
        {
            // A null query is rejected before the load span is validated.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                return provider.Get(query, loadSpan);
        }
        
        /// <summary>
        /// Gets a collection of <see cref="PurchaseProduct"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseProductCollection GetForPurchase(PurchaseProductLoadSpan loadSpan, EntityQuery query, Purchase purchase, List<int> preInsertIds)
        {
            // Same as the five-argument overload with partialQuantities fixed at false.
            // preInsertIds is not checked and may reach the provider as null.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                return provider.GetForPurchase(loadSpan, query, purchase, preInsertIds, false);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseProduct"/> instances for the specified purchase.
        /// </summary>
        public static PurchaseProductCollection GetForPurchase(PurchaseProductLoadSpan loadSpan, EntityQuery query, Purchase purchase, List<int> preInsertIds, bool partialQuantities)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                return provider.GetForPurchase(loadSpan, query, purchase, preInsertIds, partialQuantities);
        }

        /// <summary>
        /// Get the number of pre-insert products for a purchase.
        /// </summary>
        /// <param name="purchase">
        /// The purchase.
        /// </param>
        /// <param name="preInsertIds">
        /// The pre-insert identifiers.
        /// </param>
        public static int GetForPurchaseCount(Purchase purchase, List<int> preInsertIds)
        {
            // No checks on either argument; the purchase and the id list go to the provider as
            // given.
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                return provider.GetForPurchaseCount(purchase, preInsertIds);
        }

        public static void UpdatePreInsert(Purchase purchase, int[] preInsertIds)
        {
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
            {
                // The array is copied into a new list in the same order, duplicates included, so
                // the provider never holds the caller's array. A null array throws
                // NullReferenceException in the loop, after the provider has already been created.
                List<int> ids = new List<int>();
                foreach (int p in preInsertIds)
                    ids.Add(p);
                provider.UpdatePreInsert(purchase, ids);
            }
        }

        public static void UpdatePreInsert(Purchase purchase, List<int> preInsertIds)
        {
            // The caller's own list instance is passed, not a copy as in the array overload.
            using (PurchaseProductCollectionProvider provider = new PurchaseProductCollectionProvider())
                provider.UpdatePreInsert(purchase, preInsertIds);
        }
    }
}
