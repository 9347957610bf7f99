/*
 * Deletes one asset custom notification attachment row by its identifier, using a parameterized
 * SQL command on the provider's data access service.
 */
namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Handles Delete operations for AssetCustomNotificationAttachments.
    /// </summary>
    internal class AssetCustomNotificationAttachmentProvider : Generated.AssetCustomNotificationAttachmentProviderBase
    {
        #region DataDefinitions

        /// <summary>
        /// Adds no members to its base; the collection provider's definitions derive from this
        /// class.
        /// </summary>
        internal class DataDefinitions : Generated.AssetCustomNotificationAttachmentProviderBase.DataDefinitionsBase
        {
        }

        #endregion DataDefinitions

        #region Delete

        /// <summary>
        /// Deletes the AssetCustomNotificationAttachment.
        /// </summary>
        /// <param name="assetCustomNotificationAttachment">AssetCustomNotificationAttachment to delete.</param>
        internal void Delete(Fenvolia.cSupport.Entities.AssetCustomNotificationAttachment assetCustomNotificationAttachment)
        {
            // Validation comes before any parameter is added, so a rejected entity leaves the data
            // access service untouched.
            this.ValidateEntity(assetCustomNotificationAttachment, "assetCustomNotificationAttachment");

            System.String sql = "DELETE FROM ASSET_CUSTOM_NOTIFICATIONS_ATTACHMENTS WHERE ID = @identifier";

            try
            {
                this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetCustomNotificationAttachment.Identifier);
                this.DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }

            finally
            {
                // Runs whether Execute succeeds or throws, so the bound identifier is not carried
                // into the next command.
                this.DataAccessService.ClearParameters();
            }
        }

        #endregion Delete
    }
}
