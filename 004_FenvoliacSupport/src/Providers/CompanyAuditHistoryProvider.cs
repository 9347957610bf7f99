/*
 * Deletes one company audit history row by its identifier. It runs a parameterized DELETE on
 * COMPANY_AUDIT_HISTORY after the inherited ValidateEntity check.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Fenvolia;
using Fenvolia.Data;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers {
	internal class CompanyAuditHistoryProvider: Generated.CompanyAuditHistoryProviderBase {
        internal void Delete(CompanyAuditHistory companyAuditHistory) {
            ValidateEntity(companyAuditHistory, "companyAuditHistory");

            string sqlCommandText = "DELETE FROM COMPANY_AUDIT_HISTORY WHERE ID = @identifier";
            try 
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, companyAuditHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
            } 
            finally 
            {
                // Clears the @identifier parameter even when Execute throws, so it is not carried
                // into a later command.
                DataAccessService.ClearParameters();
            }
        }
		
        /// <summary>
        /// Column definitions from the generated base class. The collection provider's nested
        /// DataDefinitions derives from this class.
        /// </summary>
        internal class DataDefinitions : Generated.CompanyAuditHistoryProviderBase.DataDefinitionsBase {
        }
    }
}
