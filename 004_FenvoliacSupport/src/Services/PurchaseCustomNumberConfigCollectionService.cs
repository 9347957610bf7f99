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
    /// Gets collections of <see cref="PurchaseCustomNumberConfigCollection"/> instances.
    /// </summary>
    public class PurchaseCustomNumberConfigCollectionService : ServiceBase
    {
        /// <summary>
        /// Static-only class; the private constructor keeps callers from creating one.
        /// </summary>
        private PurchaseCustomNumberConfigCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNumberConfig"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNumberConfig"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNumberConfig"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNumberConfigCollection Get(PurchaseCustomNumberConfigLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed when the return leaves the using block.
            using (PurchaseCustomNumberConfigCollectionProvider provider = new PurchaseCustomNumberConfigCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNumberConfig"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNumberConfig"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNumberConfig"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNumberConfigCollection Get(EntityQuery query, PurchaseCustomNumberConfigLoadSpan loadSpan)
        {
            // A null query is rejected before the load span is validated.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomNumberConfigCollectionProvider provider = new PurchaseCustomNumberConfigCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets a count of purchase custom number configs.
        /// </summary>
        /// <returns>
        /// Count.
        /// </returns>
        public static int GetCount()
        {
            // Passes null as the query; GetCount(EntityQuery) has no null check, so this relies on
            // GetCollectionCount accepting null.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the number of purchase custom number configs for the specified query
        /// </summary>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// Count.
        /// </returns>
        public static int GetCount(EntityQuery query)
        {
            // The query is not validated here; null is a legal value, as the parameterless
            // overload shows.
            using (PurchaseCustomNumberConfigCollectionProvider provider = new PurchaseCustomNumberConfigCollectionProvider())
                return provider.GetCollectionCount(query);
        }
    }
}
