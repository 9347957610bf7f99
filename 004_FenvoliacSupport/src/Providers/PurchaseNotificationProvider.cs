using System.Data;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides functionality for working with a PurchaseNotification.
    /// </summary>
    internal class PurchaseNotificationProvider : Generated.PurchaseNotificationProviderBase
    { 
        #region Delete
        /// <summary>
        /// Deletes the PurchaseNotification entity from the underlying data source.
        /// </summary>
        /// <param name="purchaseNotification">
        /// The PurchaseNotification entity to delete.
        /// </param>
        internal void Delete(
            Entities.PurchaseNotification purchaseNotification)
        {
            ValidateEntity(purchaseNotification, "purchaseNotification");

            string textCommand
                = "DELETE FROM PURCHASE_NOTIFY_QUEUE WHERE ID = @identifier";
            try
            {
                // The identifier is bound as a parameter typed by the identifier column
                // definition, not spliced into the SQL text.
                DataAccessService.AddParameter("@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    purchaseNotification.Identifier);

                DataAccessService.Execute(
                    CommandType.Text,
                    textCommand.ToString());
            }
            finally
            {
                // This runs in finally so the bound @identifier never carries over into a later
                // command on the service, even when AddParameter or Execute throws.
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        /// <summary>
        /// Provides data definitions for the PurchaseNotification provider.
        /// </summary>
        internal new class DataDefinitions : Generated.PurchaseNotificationProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DataDefinitions"/> class.
            /// </summary>
            public DataDefinitions()
            {
            }
        }
    }
}
