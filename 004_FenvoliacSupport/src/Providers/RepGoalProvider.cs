/*
 * Deletes one RepGoal row by identifier with a parameterized SQL statement run through
 * DataAccessService.
 */
using System.Data;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
		internal class RepGoalProvider : Fenvolia.cSupport.Providers.Generated.RepGoalProviderBase
		{
        #region "Methods" 

        internal void Delete(Fenvolia.cSupport.Entities.RepGoal repGoal)
        {
            ValidateEntity(repGoal, "repGoal");
            string rawSQL = "DELETE FROM REP_GOALS WHERE ID = @identifier";
            try
            {
                // The value comes from the entity after ValidateEntity has run on it, and fills
                // the "@identifier" placeholder in rawSQL.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn,
                                       repGoal.Identifier);
                DataAccessService.Execute(CommandType.Text, rawSQL.ToString());
            }
            finally
            {
                // Cleared in finally so a failed Execute does not leave "@identifier" bound on the
                // shared DataAccessService.
                DataAccessService.ClearParameters();
            }
        }
       
        #endregion

		#region "Nested type: DataDefinitions"

		/// <summary>
		/// Adds nothing to the base definitions; RepGoalCollectionProvider's nested DataDefinitions
		/// derives from this class.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.RepGoalProviderBase.DataDefinitionsBase
		{
		}
		#endregion     
    }
}
