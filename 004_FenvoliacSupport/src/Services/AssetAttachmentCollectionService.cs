using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the AssetAttachment business entity.
  /// </summary>
  public class AssetAttachmentCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private AssetAttachmentCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static AssetAttachmentCollection Get(AssetAttachmentLoadSpan loadSpan)
    {
      // The span is validated before a provider exists, so a bad span fails early.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetAttachmentCollectionProvider provider = new AssetAttachmentCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static AssetAttachmentCollection Get(EntityQuery query, AssetAttachmentLoadSpan loadSpan)
    {
      // A null query is rejected here, while GetCount accepts null.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetAttachmentCollectionProvider provider = new AssetAttachmentCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a count of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    /// <returns>Count of resources.</returns>
    public static int GetCount()
    {
      // Null selects the default query.
      return GetCount(null);
    }

    /// <summary>
    /// Gets a count of resources using the specified <c>EntityQuery</c>.
    /// </summary>
    /// <returns>Count of resources.</returns>
    public static int GetCount(EntityQuery query)
    {
      // The using block disposes the provider even when the count throws.
      using (AssetAttachmentCollectionProvider provider = new AssetAttachmentCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
