/*
 * Deletes one purchase audit history row by its identifier. The base class first validates the
 * entity, then a parameterised text command runs through DataAccessService.
 */
using System.Data;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class PurchaseAuditHistoryProvider : PurchaseAuditHistoryProviderBase
    {
        internal void Delete(PurchaseAuditHistory purchaseAuditHistory)
        {
            this.ValidateEntity(purchaseAuditHistory, "purchaseAuditHistory");

            string sql = "DELETE FROM PURCHASE_AUDIT_HISTORY WHERE ID = @identifier";

            try
            {
                this.DataAccessService.AddParameter("@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    purchaseAuditHistory.Identifier);

                this.DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs in finally so the @identifier parameter is removed even when Execute
                // throws, and the next command starts without it.
                this.DataAccessService.ClearParameters();
            }
        }

        internal class DataDefinitions : PurchaseAuditHistoryProviderBase.DataDefinitionsBase
        {
        }
    }
}
