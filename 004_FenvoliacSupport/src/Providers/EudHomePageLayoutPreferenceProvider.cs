using System.Data;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides all data access operations for the entity.
	/// </summary>
	internal class EudHomePageLayoutPreferenceProvider: EudHomePageLayoutPreferenceProviderBase
	{
		#region Data Definitions

		/// <summary>
		/// Provides data definitions for the EUD_HOME_PAGE_LAYOUT_PREFERENCES table.
		/// </summary>
		internal class DataDefinitions: Generated.EudHomePageLayoutPreferenceProviderBase.DataDefinitionsBase
		{
		}

		#endregion Data Definitions

		#region Public Methods

		/// <summary>
		/// Removes the eudHomePageLayoutPreference from persistent storage.
		/// </summary>
		/// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference being deleted.</param>
		internal void Delete(EudHomePageLayoutPreference eudHomePageLayoutPreference)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves
			// DataAccessService untouched.
			this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");
			StringBuilder sql = new StringBuilder();
			sql.Append("DELETE FROM EUD_HOME_PAGE_LAYOUT_PREFERENCES");
			// The "@identifier" name must match the parameter added below.
			sql.Append(" WHERE ID = @identifier");
			// translate the command text into an actual SQL statement
			string sqlText = sql.ToString();

			// The parameter is added inside the try so it is still cleared if adding it or
			// executing throws.
			try
			{
				DataAccessService.AddParameter("@identifier", EudHomePageLayoutPreferenceProviderBase.DataDefinitionsBase.IdentifierColumn, eudHomePageLayoutPreference.Identifier);

				// execute the SQL
				DataAccessService.Execute(CommandType.Text, sqlText);
			}
			finally
			{
				// Clearing keeps "@identifier" from carrying over into the next command run
				// through DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		#endregion Public Methods
	}
}
