/*
 * Deletes a purchase workflow group by running a parameterized DELETE against the relationship
 * table, keyed on the entity's identifier, through the inherited DataAccessService.
 */
namespace Fenvolia.cSupport.Providers {
    using System.Data;

    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;

    internal class PurchaseWorkflowGroupProvider: PurchaseWorkflowGroupProviderBase {
        internal void Delete(PurchaseWorkflowGroup purchaseWorkflowGroup) {
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");

            const string query =
                "DELETE FROM PURCHASE_WORKFLOW_GROUP_RELATIONSHIP WHERE ID = @identifier";

            try {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseWorkflowGroup.Identifier);
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally {
                // Cleared in finally so a failed Execute cannot leave @identifier attached to the
                // next command sent through the service.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Internal so other providers' definitions, such as the collection provider's, can derive
        /// from it.
        /// </summary>
        internal class DataDefinitions: DataDefinitionsBase {
            public DataDefinitions() { }
        }
    }
}
