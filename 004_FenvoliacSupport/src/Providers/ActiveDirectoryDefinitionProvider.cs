namespace Fenvolia.cSupport.Providers
{
	using System.Data;
	using Fenvolia.cSupport.Providers.Generated;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	/// This class contains the data provider methods required to delete ActiveDirectoryDefinition entities from the cSupport database.
	/// </summary>
	internal class ActiveDirectoryDefinitionProvider : ActiveDirectoryDefinitionProviderBase
	{
		#region Delete

		/// <summary>
		/// Deletes the definition row with the entity's identifier.
		/// </summary>
		/// <param name="activeDirectoryDefinition">entity instance</param>
		internal void Delete(ActiveDirectoryDefinition activeDirectoryDefinition)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			string sqlCommand = "DELETE FROM CONFIG_AD_DEFINITIONS WHERE ID = @identifier";

			try
			{
				// The identifier is bound as a parameter rather than formatted into the command
				// text.
				DataAccessService.AddParameter("@identifier", ActiveDirectoryDefinitionProviderBase.DataDefinitionsBase.IdentifierColumn, activeDirectoryDefinition.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
			}
			finally
			{
				// Runs even when Execute throws, so the identifier parameter is not left on the
				// shared data access service for the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Data Definitions

		/// <summary>
		/// Class that defines the underlying Data Access Layer objects and keeps them in one place so that
		/// name changes are only made in this class
		/// </summary>
		internal new class DataDefinitions : ActiveDirectoryDefinitionProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	}
}
