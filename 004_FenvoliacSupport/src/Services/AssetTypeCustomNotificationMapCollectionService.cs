using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the AssetTypeCustomNotificationMap business entity.
  /// </summary>
  public class AssetTypeCustomNotificationMapCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private AssetTypeCustomNotificationMapCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static AssetTypeCustomNotificationMapCollection Get(AssetTypeCustomNotificationMapLoadSpan loadSpan)
    {
      // The span is validated before the provider is created, so an invalid span opens nothing.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetTypeCustomNotificationMapCollectionProvider provider = new AssetTypeCustomNotificationMapCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static AssetTypeCustomNotificationMapCollection Get(EntityQuery query, AssetTypeCustomNotificationMapLoadSpan loadSpan)
    {
      // A null query is rejected, whereas GetCount passes null on as the default query.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetTypeCustomNotificationMapCollectionProvider provider = new AssetTypeCustomNotificationMapCollectionProvider())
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
      using (AssetTypeCustomNotificationMapCollectionProvider provider = new AssetTypeCustomNotificationMapCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
