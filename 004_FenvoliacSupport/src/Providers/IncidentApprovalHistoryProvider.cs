/*
 * Deletes one incident approval history row, matched on its ID, through DataAccessService. The
 * identifier is bound as a named parameter on the service and the text command is executed, then
 * the parameters are cleared whether or not execution succeeds.
 */
using System.Data;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides data access services for <see cref="Fenvolia.cSupport.Entities.IncidentApprovalHistory"/> instances.
    /// </summary>
    internal class IncidentApprovalHistoryProvider : IncidentApprovalHistoryProviderBase
    {
        #region Data Definitions

        /// <summary>
        /// Carries the column definitions inherited from DataDefinitionsBase, such as
        /// IdentifierColumn; the collection provider's nested DataDefinitions derives from this
        /// class.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase
        {
            public DataDefinitions()
            { }
        }

        #endregion

        #region Delete Methods
        /// <summary>
        /// Deletes <paramref name="incidentApprovalHistory"/> from the underlying data store.
        /// </summary>
        /// <param name="incidentApprovalHistory">The entity to delete.</param>
        internal void Delete(IncidentApprovalHistory incidentApprovalHistory)
        {
            ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");
            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE FROM INCIDENT_APPROVAL_HISTORY WHERE ID = @identifier");
            try
            {
                // The parameter name must match the @identifier placeholder in the SQL text.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentApprovalHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs even when Execute throws, so a bound @identifier cannot carry over into the
                // next command on the service.
                DataAccessService.ClearParameters();
            }
        }
        #endregion
    }
}
