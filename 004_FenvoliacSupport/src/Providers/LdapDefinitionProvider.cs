using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using System.Data.SqlClient;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Class which handles low-level communications 
	/// with the ReportingData database for LdapDefinition entities.
	/// </summary>
	internal class LdapDefinitionProvider : LdapDefinitionProviderBase
	{

		/// <summary>
		/// Deletes the provided LdapDefinition from the Database.
		/// </summary>
		/// <param name="ldapDefinition">LdapDefinition to be deleted.</param>
		/// <seealso cref="LdapDefinition"/>
		/// <remarks>For internal use.</remarks>
		internal void Delete(LdapDefinition ldapDefinition)
		{
			this.ValidateEntity(ldapDefinition, "ldapDefinition");

			string deleteStatement = "DELETE FROM CONFIG_LDAP_DEFINITIONS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, ldapDefinition.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
			}
			finally
			{
				// Parameters live on the shared DataAccessService, so they are cleared even when
				// the delete fails. This keeps @identifier out of the next command.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Sets SyncState to false for all ldap definitions.
		/// </summary>
		/// <remarks>For internal use.</remarks>
		internal void ResetSyncStates()
		{
			// There is no WHERE clause, so every definition's running flag is reset, whatever its
			// state.
			string updateStatement = "UPDATE CONFIG_LDAP_DEFINITIONS SET SYNC_RUNNING = 0";

			try
			{
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Declared with new to hide the inherited DataDefinitions. The collection provider's
		/// DataDefinitions derives from this one.
		/// </summary>
		internal new class DataDefinitions : DataDefinitionsBase
		{
		}
	}
}
