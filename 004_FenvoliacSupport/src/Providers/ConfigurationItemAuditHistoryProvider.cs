/*
 * Deletes one configuration item audit history row, matched by its identifier, using a
 * parameterized SQL statement run through DataAccessService.
 */
namespace Fenvolia.cSupport.Providers
{
	#region Namespaces

	using System.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion

	/// <summary>
	/// Provides the CRUD functionality for working with <see ref="ConfigurationItemAuditHistory" /> business data entities.
	/// </summary>
	internal class ConfigurationItemAuditHistoryProvider : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAuditHistoryProviderBase
	{
		#region Public Methods

		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ConfigurationItemAuditHistoryProviderBase.DataDefinitionsBase {}

		internal void Delete(ConfigurationItemAuditHistory configurationItemAuditHistory)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves
			// DataAccessService's parameters untouched.
			ValidateEntity(configurationItemAuditHistory, "configurationItemAuditHistory");
			string sql = "DELETE FROM CONFIGURATION_ITEM_AUDIT_HISTORY WHERE ID = @identifier";
			try
			{
				// The identifier is bound as a parameter and typed by the base definitions'
				// identifier column.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clearing in finally means @identifier is not left on DataAccessService for the
				// next command, whether Execute succeeds or throws.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
	}
}
