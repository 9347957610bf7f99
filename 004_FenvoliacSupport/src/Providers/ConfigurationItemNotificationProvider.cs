using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider that handles all data access for <see cref="ConfigurationItemNotification" /> instances.
	/// </summary>
	internal class ConfigurationItemNotificationProvider : ConfigurationItemNotificationProviderBase
	{
		/// <summary>
		/// Data definitions that define the structure of the table the provider works with. 
		/// </summary>
		internal class DataDefinitions : ConfigurationItemNotificationProviderBase.DataDefinitionsBase
		{
		}

        #region Delete
        /// <summary>
		/// Deletes a <see cref="ConfigurationItemNotification" /> from the data source.
		/// </summary>
		/// <param name="configurationItemNotification"><see cref="ConfigurationItemNotification" /> instance that needs to be deleted.</param>
		internal void Delete(ConfigurationItemNotification configurationItemNotification)
		{
			// Validated before the try block, so an invalid entity throws before any parameter is
			// added.
			ValidateEntity(configurationItemNotification, "configurationItemNotification");

			string sqlCommand = "DELETE FROM CONFIGURATION_ITEM_NOTIFY_QUEUE WHERE ID = @identifier";

			try
			{
				// The identifier goes in as a parameter typed by its column definition, not into
				// the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemNotification.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so the next command does not inherit this
				// parameter.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	}
}
