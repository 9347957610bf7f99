using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Provides methods for performing actions against a collection of <see cref="AlertCustomNotificationAttachment"/>s.
    /// </summary>
    public class AlertCustomNotificationAttachmentCollectionService : ServiceBase {

        #region Constructor

        #region AlertCustomNotificationAttachmentCollectionService() Constructor

        /// <summary>
        /// Prevents a default instance of the <see cref="AlertCustomNotificationAttachmentCollectionService"/> class from being created.
        /// </summary>
        private AlertCustomNotificationAttachmentCollectionService() {
        }

        #endregion

        #endregion Constructor

        #region Provider Wrapper Methods

        #region Get(AlertCustomNotificationAttachmentLoadSpan loadSpan)

        /// <summary>
        /// Gets the specified load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static AlertCustomNotificationAttachmentCollection Get(AlertCustomNotificationAttachmentLoadSpan loadSpan) {
            // Throws ArgumentNullException for a null span before any provider is opened.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (AlertCustomNotificationAttachmentCollectionProvider provider = new AlertCustomNotificationAttachmentCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        #endregion

        #region Get(EntityQuery query, AlertCustomNotificationAttachmentLoadSpan loadSpan)

        /// <summary>
        /// Gets the specified load span, using a query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        public static AlertCustomNotificationAttachmentCollection Get(EntityQuery query, AlertCustomNotificationAttachmentLoadSpan loadSpan) {
            // A null query is rejected here. GetCount treats null as a request for the unfiltered
            // count.
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (AlertCustomNotificationAttachmentCollectionProvider provider = new AlertCustomNotificationAttachmentCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        #endregion

        #region GetCount()

        /// <summary>
        /// Gets the entity count.
        /// </summary>
        /// <returns>The entity count.</returns>
        public static int GetCount()
        {
            // Passing null asks the provider to count without criteria.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the entity count meeting the specified query criteria.
        /// </summary>
        /// <param name="query"></param>
        /// <returns>The entity count.</returns>
        public static int GetCount(EntityQuery query)
        {
            // The provider is disposed when the count returns or when it throws.
            using (AlertCustomNotificationAttachmentCollectionProvider provider = new AlertCustomNotificationAttachmentCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        #endregion

        #endregion
    }
}
