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
    /// Gets collections of <see cref="PurchaseCustomNotificationAttachmentCollection"/> instances.
    /// </summary>
    public class PurchaseCustomNotificationAttachmentCollectionService : ServiceBase
    {
        /// <summary>
        /// Static-only class; the private constructor stops instances from being created.
        /// </summary>
        private PurchaseCustomNotificationAttachmentCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNotificationAttachment"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNotificationAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNotificationAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNotificationAttachmentCollection Get(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed when the return leaves the using block.
            using (PurchaseCustomNotificationAttachmentCollectionProvider provider = new PurchaseCustomNotificationAttachmentCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNotificationAttachment"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNotificationAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNotificationAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNotificationAttachmentCollection Get(EntityQuery query, PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // A null query is rejected before the load span is validated.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomNotificationAttachmentCollectionProvider provider = new PurchaseCustomNotificationAttachmentCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets the number of purchase custom notification attachments.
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
        /// Gets the number of purchase custom notification attachments for the specified query
        /// </summary>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// Count.
        /// </returns>
        public static int GetCount(EntityQuery query)
        {
            // Nothing is validated here; the query, null included, goes to the provider as given.
            using (PurchaseCustomNotificationAttachmentCollectionProvider provider = new PurchaseCustomNotificationAttachmentCollectionProvider())
                return provider.GetCollectionCount(query);
        }
    }
}
