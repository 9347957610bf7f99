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
    /// Gets collections of <see cref="PurchaseAttachmentCollection"/> instances.
    /// </summary>
    public class PurchaseAttachmentCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor stops instances of this service from
        /// being created.
        /// </summary>
        private PurchaseAttachmentCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAttachment"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAttachmentCollection Get(PurchaseAttachmentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The provider is disposed when the return leaves the using block, so the returned
            // collection must not rely on the provider staying open.
            using (PurchaseAttachmentCollectionProvider provider = new PurchaseAttachmentCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAttachment"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAttachmentCollection Get(EntityQuery query, PurchaseAttachmentLoadSpan loadSpan)
        {
            // The query is checked before the load span, so when both are invalid the query's
            // ArgumentNullException is the one raised.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseAttachmentCollectionProvider provider = new PurchaseAttachmentCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAttachment"/> instances for the specified purchase.
        /// </summary>
        /// <param name="purchase">
        /// The purchase to get attachments for.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAttachmentCollection Get(Purchase purchase, PurchaseAttachmentLoadSpan loadSpan)
        {
            // A null purchase raises NullReferenceException here rather than
            // ArgumentNullException, because Number is read without a check.
            return Get(purchase.Number, loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseAttachment"/> instances for the specified purchase number.
        /// </summary>
        /// <param name="purchaseNumber">
        /// The purchase number to get attachments for.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseAttachment"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseAttachment"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseAttachmentCollection Get(string purchaseNumber, PurchaseAttachmentLoadSpan loadSpan)
        {
            // The purchase number itself is not checked; null or empty values go to the provider
            // unchanged. A literal null first argument does not compile, because it matches this
            // overload and the EntityQuery and Purchase ones alike.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseAttachmentCollectionProvider provider = new PurchaseAttachmentCollectionProvider())
                return provider.Get(purchaseNumber, loadSpan);
        }
    }
}
