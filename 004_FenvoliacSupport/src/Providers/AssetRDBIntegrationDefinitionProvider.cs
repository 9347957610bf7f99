/*
 * Removes one definition row by its identifier with a parameterized DELETE on the shared
 * DataAccessService.
 */
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class AssetRDBIntegrationDefinitionProvider : AssetRDBIntegrationDefinitionProviderBase
	{
		internal class DataDefinitions : DataDefinitionsBase {}

		#region Custom CRUD
		internal void Delete(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");

			string sql = @"DELETE FROM CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter(@"@identifier", AssetRDBIntegrationDefinitionProvider.DataDefinitionsBase.IdentifierColumn, assetRDBIntegrationDefinition.Identifier);
				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				// Parameters are held on the shared service, so clearing them in finally, even
				// when Execute throws, keeps @identifier from being carried into the next command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	}
}
