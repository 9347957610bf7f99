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
    /// Gets collections of <see cref="PurchaseStatusCollection"/> instances.
    /// </summary>
    public class PurchaseStatusCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor stops instances from being created.
        /// </summary>
        private PurchaseStatusCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseStatus"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseStatus"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseStatus"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan)
        {
            // Defaults, reached through the overload chain below: statuses pending deletion
            // excluded, ordering by position on, types BuyingStatus | ActivityStatus.
            return Get(loadSpan, false);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseStatus"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseStatus"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseStatus"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseStatusCollection Get(EntityQuery query, PurchaseStatusLoadSpan loadSpan)
        {
            // Excludes statuses pending deletion. The query overloads take no types or ordering
            // arguments.
            return Get(query, loadSpan, false);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseStatus"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseStatus"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseStatus"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseStatusCollection Get(EntityQuery query, PurchaseStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The query is checked before the load span, unlike the non-query overloads, which
            // check only the span.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed when the return leaves the using block.
            using (PurchaseStatusCollectionProvider provider = new PurchaseStatusCollectionProvider())
                return provider.Get(query, loadSpan, includePendingDeletion);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseStatus"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseStatus"/> to be populated.
        /// </param>
        /// <param name="includePendingDeletion">
        /// True to include statuses that are pending deletion.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseStatus"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            // Ordering by position is on unless a caller passes orderByPosition explicitly.
            return Get(loadSpan, includePendingDeletion, true);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseStatus"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseStatus"/> to be populated.
        /// </param>
        /// <param name="includePendingDeletion">
        /// True to include statuses that are pending deletion.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseStatus"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition)
        {
            // Both status kinds are combined with a bitwise OR, so PurchaseStatusTypes is used as
            // a flags value and this overload asks for buying and activity statuses together.
            return Get(loadSpan, PurchaseStatusTypes.BuyingStatus | PurchaseStatusTypes.ActivityStatus, includePendingDeletion, orderByPosition);
        }

        /// <summary>
        /// Gets purchase stati.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties to load.
        /// </param>
        /// <param name="types">
        /// The types to include.
        /// </param>
        /// <returns>
        /// A collection of purchase stati.
        /// </returns>
        public static PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, PurchaseStatusTypes types)
        {
            // Statuses pending deletion are excluded and ordering by position is on, matching the
            // defaults of Get(loadSpan).
            return Get(loadSpan, types, false, true);
        }

        /// <summary>
        /// Gets purchase stati.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties to load.
        /// </param>
        /// <param name="types">
        /// The types to include.
        /// </param>
        /// <param name="includePendingDeletion">
        /// True to include statuses that are pending deletion.
        /// </param>
        /// <returns>
        /// A collection of purchase stati.
        /// </returns>
        public static PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, PurchaseStatusTypes types, bool includePendingDeletion, bool orderByPosition)
        {
            // Unlike GetByIds in the purchase service, a types value of None is not rejected here;
            // it goes to the provider as given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseStatusCollectionProvider provider = new PurchaseStatusCollectionProvider())
                return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
        }
    }
}
