/*
 * Deletes one integration definition row, matched by its identifier, through the shared
 * DataAccessService. The identifier is added to the service as a parameter, the text command runs,
 * and the service's parameters are then cleared whether or not execution succeeded. The
 * parameter's column description comes from the nested DataDefinitions type.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	#region class ConfigurationItemIntegrationDefinitionProvider
	/// <summary>
	/// Partial implementation of data provider of ConfigurationItemIntegrationDefinition
	/// </summary>
	internal class ConfigurationItemIntegrationDefinitionProvider : ConfigurationItemIntegrationDefinitionProviderBase
	{
		#region Data methods

		#region Delete
		/// <summary>
		/// Delete object/row
		/// </summary>
		/// <param name="configurationItemIntegrationDefinition">Object to delete</param>
		internal void Delete(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
		{
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");
			// The identifier is bound through @identifier rather than concatenated into the SQL
			// text.
			const string query =	"DELETE " +
									"FROM CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS " +
									"WHERE ID = @identifier";

			try
			{
				// .. Add ID parameter.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemIntegrationDefinition.Identifier);

				DataAccessService.Execute(CommandType.Text, query);
			}
			finally
			{
				// Clearing in finally stops this parameter from carrying over into the next
				// command on the same DataAccessService, even when Execute throws.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#endregion
		
		#region Nested type: DataDefinitions
		/// <summary>
		/// Data definitions for Configuration Item Integration Definition
		/// </summary>
		internal new class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion
	}
	#endregion
}
