namespace Fenvolia.cSupport.Providers
{
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;

    
    /// <summary>
    /// This class handles all functionality concerning <see cref='Entities.IncidentAuditHistory'/> instances.
    /// </summary>
    internal class IncidentAuditHistoryProvider : IncidentAuditHistoryProviderBase
    {
        ///<summary>
        /// Deletes the record represented by the specified entity.
        ///</summary>
        ///<param name="incidentAuditHistory">The <see cref='Entities.IncidentAuditHistory'/> instance to delete.</param>
        internal void Delete(IncidentAuditHistory incidentAuditHistory)
        {
            // Validation runs before any parameter is added, so a rejected entity leaves nothing
            // to clear.
            this.ValidateEntity(incidentAuditHistory, "incidentAuditHistory");
const string CommandText = 
"DELETE FROM INCIDENT_AUDIT_HISTORY WHERE ID = @identifier";

            try
            {
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incidentAuditHistory.Identifier);
                DataAccessService.Execute(System.Data.CommandType.Text, CommandText);

            }
            finally
            {
                // Clearing in finally stops @identifier from staying on the shared service for the
                // next command, even when the delete fails.
                this.DataAccessService.ClearParameters();
            }
        }
        
        #region DataDefinitions
        internal class DataDefinitions : IncidentAuditHistoryProviderBase.DataDefinitionsBase
        {
        }
        #endregion
        
    }
}
