/*
 * Deletes an InventoryScanDefinition row by identifier, adding to the inherited provider base a
 * DELETE statement that runs through the shared DataAccessService parameter set.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Main Provider for the InventoryScanDefinition Entity
    /// </summary>
    internal class InventoryScanDefinitionProvider : InventoryScanDefinitionProviderBase
    {
        /// <summary>
        /// Adds no members to the base definitions.
        /// </summary>
        internal class DataDefinitions : InventoryScanDefinitionProviderBase.DataDefinitionsBase
        {
            public DataDefinitions()
            {
            }
        }

        /// <param name="inventoryScanDefinition">An InventoryScanDefinition entity object that identifies the InventoryScanDefinition to delete.</param>
        internal void Delete(InventoryScanDefinition inventoryScanDefinition)
        {
            // The entity is validated before any parameter is added, so an invalid argument leaves
            // the shared parameters untouched.
            this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

            string sql =
                "DELETE FROM INVENTORY_SCAN_DEFINITIONS WHERE ID = @identifier";

            try
            {
                // @identifier is added just before the statement runs and cleared in the finally
                // block, so a failed delete leaves no parameter behind for the next command.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, inventoryScanDefinition.Identifier);

                DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
    }
}
