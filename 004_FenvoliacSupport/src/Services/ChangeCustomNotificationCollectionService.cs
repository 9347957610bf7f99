using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeCustomNotificationEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeCustomNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeCustomNotificationCollectionService"/> class.
        /// </summary>
        private ChangeCustomNotificationCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNotificationCollection"/>.
        /// </summary>
        public static ChangeCustomNotificationCollection Get(ChangeCustomNotificationLoadSpan loadSpan)
        {
            // The load span is validated before the provider is created, so a failure here never
            // opens a provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new provider is made for each call and disposed when the block exits, whether Get
            // returns or throws.
            using (ChangeCustomNotificationCollectionProvider provider = new ChangeCustomNotificationCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNotificationCollection"/>.
        /// </summary>
        public static ChangeCustomNotificationCollection Get(EntityQuery query, ChangeCustomNotificationLoadSpan loadSpan)
        {
            // The query is checked before the load span, so when both arguments are bad the caller
            // gets ArgumentNullException for query.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeCustomNotificationCollectionProvider provider = new ChangeCustomNotificationCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNotificationCollection"/>.
        /// </summary>
        public static ChangeCustomNotificationCollection GetForNotificationEvent(ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent notificationEvent)
        {
            // Passes a freshly constructed ChangeCustomNotification, so each call hands the
            // provider its own default instance rather than null.
            return GetForNotificationEvent(loadSpan, notificationEvent, new ChangeCustomNotification());
        }


        /// <summary>
        /// Gets a collection of type <see cref="ChangeCustomNotificationCollection"/>.
        /// </summary>
        public static ChangeCustomNotificationCollection GetForNotificationEvent(ChangeCustomNotificationLoadSpan loadSpan, ChangeNotificationEvent notificationEvent, ChangeCustomNotification notification)
        {
            // Neither notificationEvent nor notification is checked here; both reach the provider
            // as given, including a null notification.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeCustomNotificationCollectionProvider provider = new ChangeCustomNotificationCollectionProvider())
            {
                return provider.GetForNotificationEvent(loadSpan, notificationEvent, notification);
            }
        }
    }
}
