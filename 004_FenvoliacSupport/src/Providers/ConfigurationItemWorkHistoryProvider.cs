/*
 * Deletes one configuration item work history row, matched by its identifier, through a
 * parameterized SQL statement run on the shared data access service.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	#region Business layer

	/// <summary>
	/// <see cref="ConfigurationItemWorkHistory"/> provider.
	/// </summary>
	internal class ConfigurationItemWorkHistoryProvider :
		Fenvolia.cSupport.Providers.Generated.ConfigurationItemWorkHistoryProviderBase
	{
		internal void Delete(ConfigurationItemWorkHistory configurationItemWorkHistory)
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");
			string sqlCommand = "DELETE FROM CONFIGURATION_ITEM_WORK_HISTORY " +
				"WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier",
				 DataDefinitionsBase.IdentifierColumn, configurationItemWorkHistory.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text,
					sqlCommand.ToString());
			}
			finally
			{
				// Clearing the parameters in finally keeps the identifier parameter from carrying
				// over to the next command on the shared service, even when Execute throws.
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions :
			ConfigurationItemWorkHistoryProviderBase.DataDefinitionsBase
		{
		}
	}

	#endregion
}
