/*
 * Deletes one custom field definition row from CUSTOM_FIELD_DEFS by its identifier. The identifier
 * is bound through the definition's IdentifierColumn, and the DataAccessService parameters are
 * cleared afterwards even when the command fails.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	internal class CustomFieldDefinitionProvider : Fenvolia.cSupport.Providers.Generated.CustomFieldDefinitionProviderBase
	{
		internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.CustomFieldDefinitionProviderBase.DataDefinitionsBase
		{ }

		internal void Delete(CustomFieldDefinition customFieldDefinition)
		{
			ValidateEntity(customFieldDefinition, "customFieldDefinition");

			string deleteStatement = "DELETE FROM CUSTOM_FIELD_DEFS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customFieldDefinition.Identifier);

				// The statement removes only the definition row and touches no other table.
				DataAccessService.Execute(System.Data.CommandType.Text, deleteStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
	}
}
