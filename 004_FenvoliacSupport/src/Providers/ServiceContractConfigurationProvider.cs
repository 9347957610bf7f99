/*
 * Deletes one ServiceContractConfiguration row from CONFIG_SERVICE_CONTRACT, matched by its
 * identifier, through the inherited DataAccessService.
 */
namespace Fenvolia.cSupport.Providers
{
	#region ServiceContractConfigurationProvider class
	///	<summary>
	/// This class provides CSharp based access to the ServiceContractConfiguration entity table.
	///	</summary>
	internal class ServiceContractConfigurationProvider : Generated.ServiceContractConfigurationProviderBase
    {
		#region DataDefinitions class
		internal new class DataDefinitions : Generated.ServiceContractConfigurationProviderBase.DataDefinitionsBase
		{
		}
		#endregion

		#region Delete methods
		internal void Delete(Entities.ServiceContractConfiguration serviceContractConfiguration)
		{
			this.ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");

			// The @identifier parameter keeps the entity's value out of the SQL text.
			string sqlCommand = "DELETE FROM CONFIG_SERVICE_CONTRACT WHERE ID = @identifier";

			try
			{
                // Parameters are held on DataAccessService, so this one must be added before
                // Execute runs the command.
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceContractConfiguration.Identifier);
				this.DataAccessService.Execute(System.Data.CommandType.Text, sqlCommand.ToString());
			}
			finally
			{
				// Clearing in finally leaves no stale parameter for the next command on the
				// service, even when Execute throws.
				this.DataAccessService.ClearParameters();
			}
		}
        #endregion
	} 
	#endregion
}
