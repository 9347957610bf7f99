using System;
using System.Data;
using System.Data.SqlClient;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// A customized provider that exposes data access against the dbo.INCIDENT_SLA_HISTORY table.
    /// </summary>
    internal class IncidentSLAHistoryProvider : Fenvolia.cSupport.Providers.Generated.IncidentSLAHistoryProviderBase
    {
        #region Delete methods

        /// <summary>
        /// Deletes a dbo.INCIDENT_SLA_HISTORY record using the SQL DELETE command.
        /// This deletes a specified dbo.INCIDENT_SLA_HISTORY record using its primary keys.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        internal void Delete(IncidentSLAHistory incidentSLAHistory)
        {
            // Rejects a null entity before any parameter is added, so nothing is left on the
            // shared parameter list.
            ValidateEntity(incidentSLAHistory, "incidentSLAHistory");

            String query = "DELETE FROM INCIDENT_SLA_HISTORY WHERE ID = @identifier";

            try
            {
                // The key is bound as a parameter on the shared DataAccessService rather than
                // written into the SQL text.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentSLAHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                // Runs even when Execute throws, so @identifier never carries over into the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Define your DataDefinitions private type that specifies all the columns in the table

        /// <summary>
        /// Implements a base set of data definitions for the dbo.INCIDENT_SLA_HISTORY table.
        /// </summary>
        internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.IncidentSLAHistoryProviderBase.DataDefinitionsBase
        {
        }
        #endregion
    }
}
