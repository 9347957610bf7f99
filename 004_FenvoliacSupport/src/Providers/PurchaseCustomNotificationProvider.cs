/*
 * Deletes a purchase custom notification by identifier and finds the notification set up for an
 * event type and recipient. Both methods place named parameters on the shared DataAccessService
 * and clear them in a finally block, so later calls start without leftover parameters.
 */
namespace Fenvolia.cSupport.Providers
{
    using System.Data;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;

    /// <summary>
    /// Data access class for retrieving and persisting
    /// <see cref="PurchaseCustomNotification"/> objects
    /// to and from the data store.
    /// </summary>
    internal class PurchaseCustomNotificationProvider : Fenvolia.cSupport.Providers.Generated.PurchaseCustomNotificationProviderBase {

        #region Public methods

        /// <summary>
        /// Validates the entity first, then removes the single row whose ID equals its Identifier.
        /// </summary>
        internal void Delete(PurchaseCustomNotification PurchaseCustomNotification) {
            ValidateEntity(PurchaseCustomNotification, "PurchaseCustomNotification");

            string commandText = @"DELETE FROM PURCHASE_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";

            try {

                base.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, PurchaseCustomNotification.Identifier);
                base.DataAccessService.Execute(CommandType.Text, commandText.ToString());

            } finally {

                DataAccessService.ClearParameters();
            }
        }

        internal PurchaseCustomNotification GetForEventTypeAndRecipient(PurchaseCustomNotificationLoadSpan loadSpan, PurchaseNotificationEvent eventType, IncidentNotificationRecipient recipient) {
            
            EntityQuery query = new EntityQuery();


            // The recipient test is a bitwise AND, so a stored Recipients mask matches if it holds
            // the requested bit; for example, stored 5 with recipient 4 gives 4, which is greater
            // than 0.
            query.CustomWhereCondition = string.Format("{0} = @notificationEvent AND ({1} & @recipient) > 0", DataDefinitions.NotificationEvent, DataDefinitions.Recipients);

            try {
                base.DataAccessService.AddParameter("@notificationEvent", DataDefinitions.NotificationEventColumn, (long)eventType);
                base.DataAccessService.AddParameter("@recipient", DataDefinitions.RecipientsColumn, (int)recipient);

                PurchaseCustomNotificationCollection collection = LoadCollection(loadSpan, query);

                // Only the first match is returned; with no match, a new entity with identifier 0
                // and the same load span is returned instead of null.
                return (collection.Count > 0 ? collection[0] : new PurchaseCustomNotification(0, loadSpan));

            } finally {

                DataAccessService.ClearParameters();
            }
        }

        #endregion

        /// <summary>
        /// Supplies the generated column names and definitions used in the conditions above; the
        /// collection provider's definitions class derives from it.
        /// </summary>
        internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.PurchaseCustomNotificationProviderBase.DataDefinitionsBase {
        }
    }
}
