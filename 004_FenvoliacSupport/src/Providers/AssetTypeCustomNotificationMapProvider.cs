/*
 * Deletes one asset-type custom notification map row by identifier, through a parameterized DELETE
 * run on the inherited data access service.
 */
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Microsoft.SqlServer;
using Microsoft.SqlServer.Server;

namespace Fenvolia.cSupport.Providers
{
    internal class AssetTypeCustomNotificationMapProvider : Fenvolia.cSupport.Providers.Generated.AssetTypeCustomNotificationMapProviderBase
    {
        internal void Delete(AssetTypeCustomNotificationMap assetTypeCustomNotificationMap)
        {
            ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");

            string sql = @"DELETE FROM 
    ASSET_TYPE_CUSTOM_NOTIFICATION_MAP
WHERE
    ID = @identifier";

            try
            {
                // The identifier is bound as a parameter typed by the identifier column
                // definition, not spliced into the SQL.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetTypeCustomNotificationMap.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Clearing in finally runs even when Execute throws, so the added parameter is not
                // left on the data access service for its next command.
                DataAccessService.ClearParameters();
            }
        }

        internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.AssetTypeCustomNotificationMapProviderBase.DataDefinitionsBase
        {
        }
    }
}
