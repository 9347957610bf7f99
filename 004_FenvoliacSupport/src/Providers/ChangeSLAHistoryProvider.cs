using System.Data;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Implements methods to read and write ChangeSLAHistory entities to a database.
	/// </summary>
	internal class ChangeSLAHistoryProvider : Generated.ChangeSLAHistoryProviderBase
	{
		/// <summary>
		/// Deletes an ChangeSLAHistory entity from the database.
		/// </summary>
		/// <param name="changeSLAHistory">The entity to be deleted.</param>
		internal void Delete(ChangeSLAHistory changeSLAHistory)
        {
            ValidateEntity(changeSLAHistory, "changeSLAHistory");

            // The identifier is bound as a parameter, so the row matching this ID is removed.
            var query = "DELETE FROM CHANGE_SLA_HISTORY WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeSLAHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Cleared even if the delete throws, so @identifier does not carry over to later
                // commands.
                DataAccessService.ClearParameters();
            }
        }

		#region SchemaDefinition Class
		/// <summary>
		/// Defines the structure of each column in the database table.
		/// </summary>
		internal class DataDefinitions : Generated.ChangeSLAHistoryProviderBase.DataDefinitionsBase
		{
		}
		#endregion
	}
}
