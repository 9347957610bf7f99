/*
 * Fetches the next service contract custom number from a stored procedure, and deletes a config
 * row by its identifier. Each method stages parameters on the shared DataAccessService, runs one
 * command, and clears the parameters in a finally block, so a failed command leaves no parameters
 * behind for the next one.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	internal class ServiceContractCustomNumberConfigProvider : Generated.ServiceContractCustomNumberConfigProviderBase
	{
		#region Methods

		internal string GetServiceContractCustomNumber()
		{
			const int timeout = 0;
			string customNumber = string.Empty;
			try
			{
				// The output parameter holds up to 15 characters and is filled in by the
				// procedure.
				DataAccessService.AddParameter("@customNumber", ParameterDirection.Output, ParameterType.String,
					15, string.Empty);
				// The source type tells the procedure which sequence to advance, here the service
				// contract one.
				DataAccessService.AddParameter("@intSourceType", ParameterDirection.Input, ParameterType.Int,
					4, Enums.CustomNumberConfigSourceType.ServiceContract);
				DataAccessService.Execute(CommandType.StoredProcedure, "GET_NEXT_CUSTOM_NUMBER", timeout);
				// Read only after Execute, once the procedure has set the output value.
				DataAccessService.GetParameterValue("@customNumber", out customNumber);
				return customNumber;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal void Delete(ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
		{
			ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

			const string commandText = "DELETE FROM CONFIG_SERVICE_CONTRACT_CUSTOM_NUMBER WHERE ID = @identifier";

			try
			{
				// The column definition supplies the parameter's type for the identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceContractCustomNumberConfig.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Inner classes
		#region DataDefinitions
		
		
		internal new class DataDefinitions : Generated.ServiceContractCustomNumberConfigProviderBase.DataDefinitionsBase { }

		#endregion
		#endregion
	}
}
