using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Providers 
{
	/// <summary>
	/// Production provider for AssetCustomNotification.
	/// </summary>
    internal class AssetCustomNotificationProvider : Fenvolia.cSupport.Providers.Generated.AssetCustomNotificationProviderBase
    {
		#region DataDefinitions

        /// <summary>
        /// In a provider model, moving the data definitions to a nested class makes it much easier to write structured code.
        /// </summary>
        internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.AssetCustomNotificationProviderBase.DataDefinitionsBase
        {
		}
		#endregion
		
		#region Methods

        internal void Delete(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification)
        {
    		// Checked before any parameter is added, so a failed check leaves DataAccessService
    		// untouched.
    		ValidateEntity(assetCustomNotification, "assetCustomNotification");
    	
            string commandText = @"DELETE FROM ASSET_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";
            
            try
            {
                // The identifier is bound as a parameter typed by the column definition, not
                // written into the SQL text.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, assetCustomNotification.Identifier);

                DataAccessService.Execute(CommandType.Text, commandText.ToString());
            }
            finally
            {
                // Runs even when Execute throws, so @identifier never stays on DataAccessService
                // for the next command.
                DataAccessService.ClearParameters();
            }
		}
		#endregion
    }
}
