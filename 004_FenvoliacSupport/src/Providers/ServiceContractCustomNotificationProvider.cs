using System;
using System.Data;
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
    /// The ServiceContractCustomNotificationProvider type.
    /// </summary>
    internal class ServiceContractCustomNotificationProvider : ServiceContractCustomNotificationProviderBase
    {
        /// <summary>
        /// This methods deletes the supplied ServiceContractCustomNotification.
        /// </summary>
        /// <param name="serviceContractCustomNotification">The entity to delete.</param>
        internal void Delete(ServiceContractCustomNotification serviceContractCustomNotification)
        {
            // Validation runs before any parameter is added, so a rejected entity leaves the
            // shared parameter list untouched.
            ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

            String sql = "DELETE FROM SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceContractCustomNotification.Identifier);
                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                // Cleared even when Execute throws, so @identifier is not carried into the next
                // command.
                DataAccessService.ClearParameters();
            }
        }
        
        /// <summary>
        /// Gets a notification having the supplied event type and recipient.
        /// </summary>
        /// <param name="eventType">The event type the notification is for.</param>
        /// <param name="recipient">The recipient for the notification.</param>
        /// <returns>The notification or a new notification.</returns>
        internal ServiceContractCustomNotification GetForEventTypeAndRecipient(ServiceContractCustomNotificationLoadSpan loadSpan,
            ServiceContractNotificationEvent eventType, IncidentNotificationRecipient recipient)
        {
            EntityQuery query = new EntityQuery();
            // RECIPIENTS is a bit mask; a row matches when it shares any bit with recipient.
            // Stored 5 (bits 1 and 4) matches recipient 4 (5 & 4 = 4) but not 2 (5 & 2 = 0). A
            // recipient of 0 never matches.
            query.CustomWhereCondition = String.Format("{0} = @notificationEvent AND ({1} & @recipient) > 0", 
                "SERVICE_CONTRACT_EVENT_TYPE", "RECIPIENTS");

            try
            {
                DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (int)eventType);
                DataAccessService.AddParameter("@recipient", DataDefinitions.RecipientsColumn, (int)recipient);

                ServiceContractCustomNotificationCollection notifications = LoadCollection(loadSpan, query);

                // Only the first loaded match is returned. With none, a new unsaved notification
                // with identifier 0 is returned, so callers never get null.
                return notifications.Count > 0 ? notifications[0] 
                    : new ServiceContractCustomNotification(0, loadSpan);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #region Data Definitions
        /// <summary>
        /// The DataDefinition class holds the definition for the column
        /// name and database table for this provider.
        /// </summary>
        internal class DataDefinitions : ServiceContractCustomNotificationProviderBase.DataDefinitionsBase
        {
        }
        #endregion
    }
}
