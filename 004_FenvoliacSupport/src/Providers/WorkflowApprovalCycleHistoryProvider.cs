/*
 * Deletes a single workflow approval cycle history row by its identifier, using a parameterized
 * SQL statement sent through the shared DataAccessService.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class WorkflowApprovalCycleHistoryProvider : WorkflowApprovalCycleHistoryProviderBase
    {
        #region Methods
        #region Delete

        internal void Delete(WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
        {
            ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");
            string sql = "DELETE FROM WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP WHERE ID = @identifier";
            // The parameter is set on the shared service just before the statement runs; the
            // finally block clears it even if Execute throws, so a later command does not get
            // @identifier.
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn,
                    workflowApprovalCycleHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion Delete

        #endregion Methods

        #region DataDefinitions
        /// <summary>
        /// Empty, so members such as IdentifierColumn come from the base definitions.
        /// </summary>
        internal class DataDefinitions : WorkflowApprovalCycleHistoryProviderBase.DataDefinitionsBase
        {}
        #endregion DataDefinitions
    }
}
