using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the AssetProfile business entity.
  /// </summary>
  public class AssetProfileCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members. This class
    /// offers no count methods.
    /// </summary>
    private AssetProfileCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static AssetProfileCollection Get(AssetProfileLoadSpan loadSpan)
    {
      // The span is checked before any provider is created.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetProfileCollectionProvider provider = new AssetProfileCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static AssetProfileCollection Get(EntityQuery query, AssetProfileLoadSpan loadSpan)
    {
      // A null query is rejected before the span is checked.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetProfileCollectionProvider provider = new AssetProfileCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    #endregion Public Methods
  }
}
