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
    /// Gets collections of <see cref="PurchaseCustomNotificationCollection"/> instances.
    /// </summary>
    public class PurchaseCustomNotificationCollectionService : ServiceBase
    {
        /// <summary>
        /// Every member is static; the private constructor prevents instances.
        /// </summary>
        private PurchaseCustomNotificationCollectionService()
        {
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNotification"/> instances that match the specified load span.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNotification"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNotification"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNotificationCollection Get(PurchaseCustomNotificationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The using block disposes the provider once the result is returned.
            using (PurchaseCustomNotificationCollectionProvider provider = new PurchaseCustomNotificationCollectionProvider())
                return provider.Get(loadSpan);
        }

        /// <summary>
        /// Gets a collection of <see cref="PurchaseCustomNotification"/> instances that match the specified match query and load span.
        /// </summary>
        /// <param name="query">
        /// The match query to use to filter results.
        /// </param>
        /// <param name="loadSpan">
        /// The properties of <see cref="PurchaseCustomNotification"/> to be populated.
        /// </param>
        /// <returns>
        /// A collection of <see cref="PurchaseCustomNotification"/> instances with the specified properties populated.
        /// </returns>
        public static PurchaseCustomNotificationCollection Get(EntityQuery query, PurchaseCustomNotificationLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a null query is the error raised when
            // both are bad.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomNotificationCollectionProvider provider = new PurchaseCustomNotificationCollectionProvider())
                return provider.Get(query, loadSpan);
        }

        /// <summary>
        /// Gets purchase custom notifications attached to a notification event.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties to load.
        /// </param>
        /// <param name="notificationEvent">
        /// The event to get notifications from.
        /// </param>
        /// <returns>
        /// A collection of purchase custom notifications for an event.
        /// </returns>
        public static PurchaseCustomNotificationCollection GetForNotificationEvent(PurchaseCustomNotificationLoadSpan loadSpan, PurchaseNotificationEvent notificationEvent)
        {
            // Supplies a newly constructed PurchaseCustomNotification as the notification
            // argument, so this overload never passes null for it.
            return GetForNotificationEvent(loadSpan, notificationEvent, new PurchaseCustomNotification());
        }

        /// <summary>
        /// Gets purchase custom notifications attached to a notification event.
        /// </summary>
        /// <param name="loadSpan">
        /// The properties to load.
        /// </param>
        /// <param name="notificationEvent">
        /// The event to get notifications from.
        /// </param>
        /// <param name="notification">
        /// A purchase custom notification.
        /// </param>
        /// <returns>
        /// A collection of purchase custom notifications for an event.
        /// </returns>
        public static PurchaseCustomNotificationCollection GetForNotificationEvent(PurchaseCustomNotificationLoadSpan loadSpan, PurchaseNotificationEvent notificationEvent, PurchaseCustomNotification notification)
        {
            // Only the load span is validated; the notification event and the notification go to
            // the provider without any null check.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (PurchaseCustomNotificationCollectionProvider provider = new PurchaseCustomNotificationCollectionProvider())
                return provider.GetForNotificationEvent(loadSpan, notificationEvent, notification);
        }
    }
}
