/*
 * Deletes one problem audit history row by its identifier, binding the identifier as a parameter
 * on DataAccessService and clearing the parameters afterwards whether or not the command succeeds.
 */
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemAuditHistoryProvider : Generated.ProblemAuditHistoryProviderBase
	{
        internal void Delete(ProblemAuditHistory problemAuditHistory)
        {
            ValidateEntity(problemAuditHistory, "problemAuditHistory");
            string command = "DELETE FROM PROBLEM_AUDIT_HISTORY WHERE ID = @identifier";
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problemAuditHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, command.ToString());
            }
            finally
            {
                // Clearing in finally keeps the @identifier parameter from carrying into later
                // commands when the delete throws.
                DataAccessService.ClearParameters();
            }
        } 

        internal class DataDefinitions : DataDefinitionsBase
        {}
	}
}
