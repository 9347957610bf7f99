/*
 * Loads collections of purchase template attachments through the inherited LoadCollection. A
 * collection can be unfiltered, filtered by a caller-supplied query, or limited to one template.
 * Each Get validates the load span first. The template overload adds a query parameter to the
 * shared DataAccessService and clears it afterwards.
 */
using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Provides data access functionality over collections of <see cref="PurchaseTemplateAttachment"/> entities.
  /// </summary>
  internal class PurchaseTemplateAttachmentCollectionProvider : PurchaseTemplateAttachmentProviderBase {

    #region DataDefinitions For Collections

    /// <summary>
    /// Reuses the single-entity provider's column definitions, so GuidColumn here refers to the
    /// same definition.
    /// </summary>
    private class DataDefinitions : PurchaseTemplateAttachmentProvider.DataDefinitions
    {}

    #endregion

    #region Public Gets

    internal PurchaseTemplateAttachmentCollection Get(PurchaseTemplateAttachmentLoadSpan loadSpan) {
      ValidateLoadSpan(loadSpan, "loadSpan");
      return LoadCollection(loadSpan, null);
    }

    internal PurchaseTemplateAttachmentCollection Get(EntityQuery query, PurchaseTemplateAttachmentLoadSpan loadSpan) {

      if (query == null) { throw new ArgumentNullException("query"); }

      ValidateLoadSpan(loadSpan, "loadSpan");
      return LoadCollection(loadSpan, query);
    }

    internal PurchaseTemplateAttachmentCollection Get(PurchaseTemplate purchaseTemplate, PurchaseTemplateAttachmentLoadSpan loadSpan) {
      ValidateLoadSpan(loadSpan, "loadSpan");
      EntityQuery query = new EntityQuery();

      // Matches rows whose GUID column equals the template's Guid, which is bound through
      // @templateGuid rather than inlined.
      query.CustomWhereCondition = string.Format("{0} = @templateGuid", "GUID");
      try {
        DataAccessService.AddParameter("@templateGuid", DataDefinitions.GuidColumn, purchaseTemplate.Guid);
        return LoadCollection(loadSpan, query);
      }
      finally {
        // Runs even when loading throws, including when a null template fails on reading Guid, so
        // no parameter is left over for the next command.
        DataAccessService.ClearParameters();
      }
    }

    #endregion    

  }

}
