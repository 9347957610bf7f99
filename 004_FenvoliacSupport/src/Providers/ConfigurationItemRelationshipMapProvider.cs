/*
 * Deletes one relationship-map row by its identifier: the value is bound as a parameter on the
 * shared data-access service, the statement is run, and the parameters are cleared whether or not
 * it succeeds.
 */
using System.Data;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides access to single <see cref="Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap"/> instances.
	/// </summary>
	internal class ConfigurationItemRelationshipMapProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemRelationshipMapProviderBase
	{
		/// <summary>
		/// Deletes a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap"/> instance.
		/// </summary>
		/// <param name="configurationItemRelationshipMap">The object to delete.</param>
		internal void Delete(Fenvolia.cSupport.Entities.ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");
			string _deleteStatement = "DELETE FROM CONFIGURATION_ITEM_RELATIONSHIP_MAP WHERE ID = @identifier";
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemRelationshipMap.Identifier);
				DataAccessService.Execute(CommandType.Text, _deleteStatement);
			}
			finally
			{
				// Runs even if Execute throws, so @identifier does not linger on the shared
				// service and leak into the next command.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// The collection provider's nested DataDefinitions derives from this class.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
		}
	}
}
