/*
 * Deletes one row from CONFIG_PROBLEM by the entity's Identifier, using a named parameter on the
 * inherited DataAccessService.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemConfigurationProvider : Fenvolia.cSupport.Providers.Generated.ProblemConfigurationProviderBase
	{

		#region Methods


		internal void Delete(Fenvolia.cSupport.Entities.ProblemConfiguration problemConfiguration)
		{
		    // Validation runs before any parameter is added, so a rejected entity leaves the
		    // parameter list untouched.
		    ValidateEntity(problemConfiguration, "problemConfiguration");
			string query= "DELETE FROM CONFIG_PROBLEM WHERE ID = @identifier";
			try 
			{
				this.DataAccessService.AddParameter("@identifier", Fenvolia.cSupport.Providers.Generated.ProblemConfigurationProviderBase.DataDefinitionsBase.IdentifierColumn, problemConfiguration.Identifier);
				this.DataAccessService.Execute(System.Data.CommandType.Text, query.ToString());
			}
			finally 
			{
				// Clearing in finally removes @identifier even when Execute throws, so it cannot
				// carry over into the next command on the same DataAccessService.
				this.DataAccessService.ClearParameters();
			}
			
		}
		#endregion
		#region DataDefinitions
		internal class DataDefinitions:Fenvolia.cSupport.Providers.Generated.ProblemConfigurationProviderBase.DataDefinitionsBase
		{
		}
		#endregion
	}
}
