using System;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Xml.Xsl;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// The ServiceContractCustomNotificationCollectionProvider type.
    /// </summary>
    internal class ServiceContractCustomNotificationCollectionProvider : ServiceContractCustomNotificationProviderBase
    {
        public ServiceContractCustomNotificationCollectionProvider()
        {
        }

        #region Get Methods

        /// <summary>
        /// Gets a collection of <see cref="ServiceContractCustomNotificationCollection"/> entities as a collection.
        /// </summary>
        internal ServiceContractCustomNotificationCollection Get(ServiceContractCustomNotificationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // A null query loads every notification, with no filtering.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets a collection of <see cref="ServiceContractCustomNotificationCollection"/> entities based on a query supplied as a collection.
        /// </summary>
        internal ServiceContractCustomNotificationCollection Get(EntityQuery query, ServiceContractCustomNotificationLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a null query is reported first even
            // when both are invalid.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            
            return LoadCollection(loadSpan, query);
        }
        
        /// <summary>
        /// Gets a list of <see cref="ServiceContractCustomNotificationCollection"/> entities that have the supplied event type.
        /// </summary>
        /// <param name="loadSpan">Controls how much data is loaded.</param>
        /// <param name="notificationEvent">The notification event.</param>
        /// <returns>The collection of notifications or an empty list.</returns>
        internal ServiceContractCustomNotificationCollection GetForNotificationEvent(ServiceContractCustomNotificationLoadSpan loadSpan, 
            ServiceContractNotificationEvent notificationEvent, ServiceContractCustomNotification notification)
        {
            // None matches no stored event type, so a new empty collection is returned without
            // touching the database. In that case notification is never read, so it may be null;
            // for any other event it must not be.
            if(notificationEvent == ServiceContractNotificationEvent.None)
                return new ServiceContractCustomNotificationCollection();

            EntityQuery query = new EntityQuery();
            // Parameters live on the shared DataAccessService; the finally block clears them even
            // if loading throws, so @notificationEvent and @id never reach the next command.
            try
            {
                // Add the criteria
                query.CustomWhereCondition = String.Format(" {0} = @notificationEvent",
                    "SERVICE_CONTRACT_EVENT_TYPE");
                
                DataAccessService.AddParameter("@notificationEvent", 
                    DataDefinitions.NotificationEventColumn, (int)notificationEvent);

                // Exclude if this is an existing
                if(notification.IsNew == false)
                {
                    // An existing notification is excluded by its own ID so it is not returned as
                    // another one with this event type; a new one has no stored row to exclude.
                    query.CustomWhereCondition = String.Format("{0} AND {1} != @id",
                        query.CustomWhereCondition, "ID");

                    DataAccessService.AddParameter("@id", DataDefinitions.IdentifierColumn, notification.Identifier);
                }

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Clean up
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Data Definitions
        /// <summary>
        /// The DataDefinition class holds the definition for the column
        /// name and database table for this provider.
        /// </summary>
        private class DataDefinitions : ServiceContractCustomNotificationProvider.DataDefinitions
        {
        }
        #endregion
    }
}
