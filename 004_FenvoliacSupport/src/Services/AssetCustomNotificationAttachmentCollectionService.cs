using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the AssetCustomNotificationAttachment business entity.
  /// </summary>
  public class AssetCustomNotificationAttachmentCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private AssetCustomNotificationAttachmentCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static AssetCustomNotificationAttachmentCollection Get(AssetCustomNotificationAttachmentLoadSpan loadSpan)
    {
      // The span is validated before the provider is created, so an invalid span opens nothing.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetCustomNotificationAttachmentCollectionProvider provider = new AssetCustomNotificationAttachmentCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static AssetCustomNotificationAttachmentCollection Get(EntityQuery query, AssetCustomNotificationAttachmentLoadSpan loadSpan)
    {
      // A null query is rejected here, while GetCount accepts null as the default.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetCustomNotificationAttachmentCollectionProvider provider = new AssetCustomNotificationAttachmentCollectionProvider())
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
      // Counting takes no load span, so there is nothing to validate first.
      using (AssetCustomNotificationAttachmentCollectionProvider provider = new AssetCustomNotificationAttachmentCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
