using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides specific access to IncidentCustomNotification entity collections.
    /// </summary>
    internal class IncidentCustomNotificationCollectionProvider : IncidentCustomNotificationProviderBase
    {
        /// <summary>
        /// Inherits the column definitions of IncidentCustomNotificationProvider, so both providers
        /// build queries against the same column names.
        /// </summary>
        private class DataDefinitions : IncidentCustomNotificationProvider.DataDefinitions
        {
        }

        /// <summary>
        /// Loads entities into collections.
        /// </summary>
        /// <param name="loadSpan">LoadSpan that identifies which associated data to load.</param>
        /// <remarks>NOTE: This method loads the entities into existing collections.
        /// Those collections are then returned by this method.</remarks>
        /// <returns>Populated IncidentCustomNotification collections.</returns>
        internal IncidentCustomNotificationCollection Get(IncidentCustomNotificationLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // No query is passed here, unlike the overload below, so no custom condition is added.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Executes a query to fetch entities that meet the specified criteria.
        /// </summary>
        /// <param name="query">EntityQuery containing SQL data that identifies which entities to return.</param>
        /// <param name="loadSpan">LoadSpan that identifies which associated data to load.</param>
        /// <remarks>NOTE: This method loads the entities into existing collections.
        /// Those collections are then returned by this method.</remarks>
        /// <returns>Populated IncidentCustomNotification collections.</returns>
        internal IncidentCustomNotificationCollection Get
            (EntityQuery query, IncidentCustomNotificationLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

		/// <summary>
		/// Retrieves the collection of custom notification entities associated with the given SLA notification event. This event already having been evaluated, retrieve entity collection will not
		/// include the evaluated custom notification.
		/// </summary>
		/// <param name="loadSpan">LoadSpan that identifies which associated data to load.</param>
		/// <param name="notificationEvent">The SLA event associated with SLAs that are targeting a given notification event.</param>
		/// <param name="notification">The notification being exempted from the results.</param>
		internal IncidentCustomNotificationCollection GetForNotificationEvent(IncidentCustomNotificationLoadSpan loadSpan, IncidentNotifcationEvent notificationEvent, IncidentCustomNotification notification)
		{
			// None is never queried. Callers get an empty collection instead.
			if (notificationEvent == IncidentNotifcationEvent.None)
			{
				return new IncidentCustomNotificationCollection();
			}

			EntityQuery query = new EntityQuery();
			// Parameters go onto the shared DataAccessService. The finally block clears them even
			// when loading throws, so they cannot carry over into the next command.
			try
			{
				query.CustomWhereCondition = string.Format(" {0} = @notificationEvent", DataDefinitions.NotificationEventColumn);
				DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (long)notificationEvent);

				// notification must not be null, because IsNew is read here. Only an entity that
				// is not new is excluded by its identifier.
				if (!notification.IsNew)
				{
					// Appends to the event condition with AND, so a row must match the event and
					// have a different identifier.
					query.CustomWhereCondition = string.Format("{0} AND {1} != @id", query.CustomWhereCondition, DataDefinitions.IdentifierColumn);
					DataAccessService.AddParameter("@id", DataDefinitions.IdentifierColumn, notification.Identifier);
				}

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
    }
}
