/*
 * Deletes one configuration item custom notification row, matched by its identifier, by binding
 * that identifier as a parameter on the data access service and clearing the parameters
 * afterwards.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <remarks />
	internal class ConfigurationItemCustomNotificationProvider : ConfigurationItemCustomNotificationProviderBase
	{

		internal class DataDefinitions : ConfigurationItemCustomNotificationProviderBase.DataDefinitionsBase { }

		internal void Delete(ConfigurationItemCustomNotification configurationItemCustomNotification)
		{
			ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");
			// The identifier is supplied through the @identifier parameter rather than joined into
			// the SQL text.
			var static_commandText = "DELETE FROM CONFIGURATION_ITEM_CUSTOM_NOTIFICATIONS WHERE ID = @identifier";
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCustomNotification.Identifier);
				DataAccessService.Execute(CommandType.Text, static_commandText);
			}
			finally
			{
				// Clearing runs in finally, so the parameter added above is removed even when
				// Execute throws.
				DataAccessService.ClearParameters();
			}
		}
	}
}
