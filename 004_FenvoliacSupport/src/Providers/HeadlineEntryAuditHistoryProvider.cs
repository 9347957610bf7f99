using System.Data;

using Fenvolia;
using Fenvolia.cSupport.Entities;
using EntityBase = Fenvolia.cSupport.Entities.EntityBase;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
	/// This class is the provider for the HeadlineEntryAuditHistory entity.
	/// </summary>
	/// <remarks>
	/// Create a custom HeadlineEntryAuditHistoryProvider class to add additional entity-level provider methods.
	/// </remarks>
    internal class HeadlineEntryAuditHistoryProvider : HeadlineEntryAuditHistoryProviderBase {
        /// <summary>
        /// Removes one history row by the entity's Identifier; the entity object itself is left as
        /// it was.
        /// </summary>
        internal void Delete(HeadlineEntryAuditHistory headlineEntryAuditHistory) {
            // Validate arguments
            ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");
            // The identifier goes in as @identifier rather than into the text, so the statement
            // string never changes.
            string commandText = "DELETE FROM HEADLINE_AUDIT_HISTORY WHERE ID = @identifier";
            try {
                // Parameterize the sql statement
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, headlineEntryAuditHistory.Identifier);
                // Execute the sql statement
                DataAccessService.Execute(CommandType.Text, commandText.ToString());
            }
            finally {
                // Cleared in finally so @identifier does not stay on the shared service for the
                // next command when Execute throws.
                DataAccessService.ClearParameters();
            }
        }

                                                                                            //[Generated:DO_NOT_MODIFY:BEGIN]
        internal class DataDefinitions : HeadlineEntryAuditHistoryProviderBase.DataDefinitionsBase {
                                                                                                      //[Generated:DO_NOT_MODIFY:END]
        }                                                                                             //[Generated:DO_NOT_MODIFY]
    }
}
