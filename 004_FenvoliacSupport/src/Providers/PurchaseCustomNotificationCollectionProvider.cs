namespace Fenvolia.cSupport.Providers
{
    using System;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;

    /// <summary>
    /// Data access class for retrieving and persisting
    /// <see cref="PurchaseCustomNotification"/> objects
    /// to and from the data store.
    /// </summary>
    internal class PurchaseCustomNotificationCollectionProvider : Fenvolia.cSupport.Providers.Generated.PurchaseCustomNotificationProviderBase {

        #region Public methods

        /// <summary>
        /// Retrieves a collection of <see cref="PurchaseCustomNotification"/> objects
        /// from the data store using the provided load span to specify what
        /// related entities to retrieve.
        /// </summary>
        internal PurchaseCustomNotificationCollection Get(PurchaseCustomNotificationLoadSpan loadSpan) {
            // Passing a null query to LoadCollection loads every notification, with no filter.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Retrieves a collection of <see cref="PurchaseCustomNotification"/> objects
        /// from the data store using the provided load span to specify what
        /// related entities to retrieve.
        /// </summary>
        internal PurchaseCustomNotificationCollection Get(EntityQuery query, PurchaseCustomNotificationLoadSpan loadSpan) {
            if (null == query) { throw new ArgumentNullException("query"); }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Retrieves a collection of <see cref="PurchaseCustomNotification"/> objects
        /// from the data store using the provided load span to specify what
        /// related entities to retrieve.
        /// </summary>
        internal PurchaseCustomNotificationCollection GetForNotificationEvent(PurchaseCustomNotificationLoadSpan loadSpan, PurchaseNotificationEvent notificationEvent, PurchaseCustomNotification notification) {
            // The None event returns an empty collection and never queries the data store. Callers
            // get an empty collection, never null.
            if (notificationEvent == PurchaseNotificationEvent.None) {
                return new PurchaseCustomNotificationCollection();
            }
            EntityQuery query = new EntityQuery();

            // Parameters are held on the shared DataAccessService, so the finally block must run
            // even when building the query or loading fails. Otherwise leftover parameters would
            // be sent with the next command.
            try {
                // Create the query
                query.CustomWhereCondition = string.Format(" {0} = @notificationEvent", DataDefinitions.NotificationEvent);
                

                // Add the parameters to the custom query above
                DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (int)notificationEvent);

                // If this is not a new notification, then exclude it from the results
                if (!notification.IsNew) {
                    // A notification that has already been saved would match its own event.
                    // Excluding its identifier leaves only the other notifications for that event.
                    // A new notification has no stored row, so no filter is added.
                    query.CustomWhereCondition = string.Format("{0} AND {1} != @id", query.CustomWhereCondition, DataDefinitions.Identifier);

                    // Add the parameter to the custom query above
                    DataAccessService.AddParameter("@id", DataDefinitions.IdentifierColumn, notification.Identifier);
                }

                // Both the condition and its parameters must be in place before this call, because
                // the query refers to @notificationEvent and @id by name.
                return base.LoadCollection(loadSpan, query);

            } finally {
                // This clears the parameters on every path, including the early throw paths inside
                // the try.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Private DataDefinitions class

        /// <summary>
        /// Container class for commonly referenced data definitions related to
        /// this data access class.
        /// </summary>
        private class DataDefinitions : Fenvolia.cSupport.Providers.PurchaseCustomNotificationProvider.DataDefinitions {
        }

        #endregion

    }
}
