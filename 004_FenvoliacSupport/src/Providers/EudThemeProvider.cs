using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	///		This Provider class is used to handle the database functions for the <see cref="Fenvolia.cSupport.Entities.EudTheme"/> Entity object,
	///		located in the database within the EUD_THEMES table.
	/// </summary>
	internal class EudThemeProvider : Generated.EudThemeProviderBase
	{
		#region Manual Methods
		/// <summary>
		/// Deletes the specified EudTheme entity from the database.
		/// </summary>
		/// <param name="eudTheme">The EudTheme entity to delete.</param>
		internal void Delete(EudTheme eudTheme)
		{
			ValidateEntity(eudTheme, "eudTheme");

			// Removes at most one row, matched on the identity column.
			const string sql = 
				"DELETE FROM EUD_THEMES WHERE ID = @identifier";
			try
			{
				// The parameter is added inside the try so the finally block always clears it,
				// even if Execute throws.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, eudTheme.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}
		#endregion

		#region Classes
		internal class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion
	}
}
