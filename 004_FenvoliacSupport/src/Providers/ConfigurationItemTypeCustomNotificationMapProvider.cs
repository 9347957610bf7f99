using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers {
	/// <summary>
	///  Defines the methods (create, read, update, delete) required to manage ConfigurationItemTypeCustomNotificationMapEntity objects.
	/// </summary>
	internal class ConfigurationItemTypeCustomNotificationMapProvider : Generated.ConfigurationItemTypeCustomNotificationMapProviderBase {

		/// <summary>
		/// Deletes a ConfigurationItemTypeCustomNotificationMap from the data source.
		/// </summary>
		/// <param name="configurationItemTypeCustomNotificationMap">The ConfigurationItemTypeCustomNotificationMap object that represents the data to delete.</param>
		internal void Delete(Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap) {
			// The entity must pass validation before its Identifier is used as the only filter.
			ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

			StringBuilder deleteStatement = new StringBuilder("DELETE FROM CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP WHERE ID = @identifier");

			try {
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemTypeCustomNotificationMap.Identifier);
			   	DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
			} finally {
				// Cleared even when the delete fails, so @identifier is not left on the shared
				// data access service for the next command.
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : Generated.ConfigurationItemTypeCustomNotificationMapProviderBase.DataDefinitionsBase {
		}
	} 
}
