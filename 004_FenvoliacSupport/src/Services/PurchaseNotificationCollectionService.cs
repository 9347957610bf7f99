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
    /// Gets collections of <see cref="PurchaseNotificationCollection"/> instances.
    /// </summary>
    public class PurchaseNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor stops instances of this service from
        /// being created.
        /// </summary>
        private PurchaseNotificationCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseNotification"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseNotification"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseNotification"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseNotificationCollection Get(PurchaseNotificationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The using block disposes the provider once the collection is returned.
            using (PurchaseNotificationCollectionProvider provider = new PurchaseNotificationCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseNotification"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseNotification"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseNotification"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseNotificationCollection Get(EntityQuery query, PurchaseNotificationLoadSpan loadSpan)
        {
            // The query is checked first, so a null query is reported even if the load span is
            // also invalid.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseNotificationCollectionProvider provider = new PurchaseNotificationCollectionProvider())
                return provider.Get(query, loadSpan);
        }

    }
}
