/*
 * Deletes an image row after clearing every SERVICE_CATALOG_ENTRIES reference to it, and exposes
 * the column definitions inherited from the generated base.
 */
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider for (<see cref="Entities.ServiceCatalogEntryImage"/>) instances.
    /// </summary>
    internal class ServiceCatalogEntryImageProvider : ServiceCatalogEntryImageProviderBase
    {
        #region Delete Methods

        /// <summary>
        /// Deletes (<see cref="Fenvolia.cSupport.Entities.ServiceCatalogEntryImage"/>) from the data source.
        /// </summary> 
        internal void Delete(ServiceCatalogEntryImage serviceCatalogEntryImage)
        {
            ValidateEntity(serviceCatalogEntryImage, "serviceCatalogEntryImage");

            // Catalog entries can point at an image through either the image column or the
            // thumbnail column. Both are set to NULL before the delete, so no entry still holds
            // the deleted ID.
            string update1 = string.Format("UPDATE {0} SET {1} = NULL WHERE {1} = @identifier",
                "SERVICE_CATALOG_ENTRIES", "ID_SERVICE_CATALOG_ENTRY_IMAGE");

            string update2 = string.Format("UPDATE {0} SET {1} = NULL WHERE {1} = @identifier",
                "SERVICE_CATALOG_ENTRIES", "ID_SERVICE_CATALOG_ENTRY_THUMBNAIL");

            string delete = "DELETE FROM SERVICE_CATALOG_ENTRY_IMAGES WHERE ID = @identifier";

            try
            {
                // One @identifier parameter serves all three statements, because they run in order
                // on the same shared service.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceCatalogEntryImage.Identifier);

                // The two updates run before the delete. The statements are not retried on
                // deadlock, unlike the base provider's insert and update.
                DataAccessService.Execute(System.Data.CommandType.Text, update1.ToString());
                DataAccessService.Execute(System.Data.CommandType.Text, update2.ToString());
                DataAccessService.Execute(System.Data.CommandType.Text, delete.ToString());
            }
            finally
            {
                // Clears the parameter whether or not a statement fails, so it cannot leak into
                // the next command.
                DataAccessService.ClearParameters();
            }
        }
        
        #endregion

        internal class DataDefinitions : ServiceCatalogEntryImageProviderBase.DataDefinitionsBase
        {
        }
    }
}
