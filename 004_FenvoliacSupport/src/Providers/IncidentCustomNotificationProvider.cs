using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides specific access to IncidentCustomNotification entities.
    /// </summary>
    internal class IncidentCustomNotificationProvider : IncidentCustomNotificationProviderBase
    {
        internal class DataDefinitions : IncidentCustomNotificationProviderBase.DataDefinitionsBase
        {
        }

        /// <summary>
		/// Deletes the incident custom notificaiton from the database.
		/// </summary>
		/// <param name="incidentCustomNotification">IncidentCustomNotification entity that identifies which entity to return.</param>
		/// <remarks>This method deletes incident custom notification regardless of whether or not it is a new 
		/// entity or if it originated from the database (was loaded via the DataPortal).</remarks>
		internal void Delete(IncidentCustomNotification incidentCustomNotification)
		{
			ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

			// delete statement
			string sql =
				"DELETE FROM CUSTOM_NOTIFICATIONS WHERE ID = @identifier";

			// Clearing in finally keeps @identifier out of the next command on the shared
			// DataAccessService, even if the delete fails.
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentCustomNotification.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Retrieves a custom notification entity by the given event type and recipient. If none are found, this results in an empty entity.
		/// </summary>
		/// <param name="loadSpan">LoadSpan that identifies which associated data to load.</param>
		/// <param name="eventType">The incident notification event to query.</param>
		/// <param name="recipient">The recipient type to be queried.</param>
		internal IncidentCustomNotification GetForEventTypeAndRecipient(IncidentCustomNotificationLoadSpan loadSpan, IncidentNotifcationEvent eventType, IncidentNotificationRecipient recipient)
		{
			EntityQuery query = new EntityQuery();
			// Recipients is matched as a bit mask, and a row matches when it shares any bit with
			// recipient. For example, a stored 5 with recipient 4 gives 5 & 4 = 4 and matches,
			// while recipient 2 gives 0 and does not. A recipient of 0 never matches.
			query.CustomWhereCondition = string.Format("{0} = @notificationEvent AND ({1} & @recipient) > 0", DataDefinitions.NotificationEventColumn, DataDefinitions.RecipientsColumn);
			try
			{
				DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (long)eventType);
				DataAccessService.AddParameter("@recipient", DataDefinitions.RecipientsColumn, (int)recipient);

				IncidentCustomNotificationCollection entities = LoadCollection(loadSpan, query);
				// When several rows match, only the first loaded one is returned. With no match,
				// the result is a new entity built with identifier 0 rather than null.
				return entities.Count > 0 ? entities[0] : new IncidentCustomNotification(0, loadSpan);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
    }
}
