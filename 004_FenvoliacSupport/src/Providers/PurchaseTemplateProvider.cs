/*
 * Deletes one purchase template row by its identifier. It adds the identifier parameter to the
 * shared DataAccessService, runs the DELETE, and clears the parameters whatever the outcome.
 */
using System.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider for <see cref="PurchaseTemplate"/>.
    /// </summary>
    internal class PurchaseTemplateProvider : Generated.PurchaseTemplateProviderBase
    {
        #region Protected Inner Class: DataDefinitions

        /// <summary>
        /// Inherits the generated column definitions unchanged; `new` hides the base class's nested
        /// DataDefinitions, and Delete takes IdentifierColumn from it.
        /// </summary>
        internal new class DataDefinitions : Generated.PurchaseTemplateProviderBase.DataDefinitionsBase
        {
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Deletes the specified <see paramref="purchaseTemplate" />.
        /// </summary>
        /// <param name="purchaseTemplate">The <see cref="PurchaseTemplate"/> that should be deleted.</param>
        internal void Delete(PurchaseTemplate purchaseTemplate)
        {
            this.ValidateEntity(purchaseTemplate, "purchaseTemplate");

            string sql = "DELETE FROM PURCHASE_TEMPLATES WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchaseTemplate.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Clearing in finally keeps @identifier from carrying over into the next command
                // when Execute throws.
                DataAccessService.ClearParameters();
            }
        }
        #endregion
    }
}
