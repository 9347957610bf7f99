/*
 * Deletes one asset audit history row by its identifier. It validates the entity, binds the
 * identifier as a parameter on the shared DataAccessService and runs a text DELETE command.
 */
#region using...
using System.Data;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
#endregion

namespace Fenvolia.cSupport.Providers
{
	internal class AssetAuditHistoryProvider : AssetAuditHistoryProviderBase
	{
		#region Data Definitions
		internal class DataDefinitions : AssetAuditHistoryProviderBase.DataDefinitionsBase
		{
		}
		#endregion
		
		#region public Methods...
		internal void Delete(AssetAuditHistory assetAuditHistory)
		{
			// validate state
			ValidateEntity(assetAuditHistory, "assetAuditHistory");
			
			// create the command text
			string commandText = "DELETE FROM ASSET_AUDIT_HISTORY WHERE ID = @identifier";
			
			// The finally block clears the parameters even if Execute throws, so the bound
			// identifier cannot carry over into the next command run on the shared service.
			try
			{
				// execute the command text
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, assetAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				// clear the parameters
				DataAccessService.ClearParameters();
			}		
		}
		#endregion
	}
}
