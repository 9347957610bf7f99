/*
 * Deletes one purchase template attachment row by its identifier. The value is bound as a
 * parameter on the shared DataAccessService, and the parameters are cleared afterwards.
 */
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

using Sql = System.Data.SqlClient;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Provides data access functionality over the <see cref="PurchaseTemplateAttachment"/> entity.
  /// </summary>
  internal class PurchaseTemplateAttachmentProvider : PurchaseTemplateAttachmentProviderBase {

    #region DataDefinitions

    /// <summary>
    /// Declared with new to hide the base class's nested definitions; the collection provider
    /// derives from this class to share its columns.
    /// </summary>
    internal new class DataDefinitions : PurchaseTemplateAttachmentProviderBase.DataDefinitionsBase {
    }

    #endregion

    #region Public Methods

    internal void Delete(PurchaseTemplateAttachment purchaseTemplateAttachment) {

      ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");
      string sql = @"DELETE FROM PURCHASE_TEMPLATES_ATTACHMENTS WHERE ID = @identifier";

      try {
        DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchaseTemplateAttachment.Identifier);
        DataAccessService.Execute(CommandType.Text, sql.ToString());
      }
      finally {
        // Runs even if Execute throws, so no stale @identifier parameter carries over to the next
        // command.
        DataAccessService.ClearParameters();
      }
    }

    #endregion

  }

}
