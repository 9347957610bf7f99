using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class ImpactCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private ImpactCollectionService()
    { }

    /// <summary>
    /// Gets Collection of Impact objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static ImpactCollection Get(ImpactLoadSpan loadSpan)
    {
      // Defaults includePendingDeletion to false, so callers have to ask explicitly for
      // pending-deletion items.
      return Get(loadSpan, false);
    }

    /// <summary>
    /// Gets Collection of Impact objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="includePendingDeletion">specifies if pending deleted items should be included</param>
    public static ImpactCollection Get(ImpactLoadSpan loadSpan, bool includePendingDeletion)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (ImpactCollectionProvider collectionProvider = new ImpactCollectionProvider())
        return collectionProvider.Get(loadSpan, includePendingDeletion);
    }


    /// <summary>
    /// Gets collection of Impact objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static ImpactCollection Get(EntityQuery query, ImpactLoadSpan loadSpan)
    {
      // Uses the same default of false as Get(ImpactLoadSpan).
      return Get(query, loadSpan, false);
    }

    /// <summary>
    /// Gets collection of Impact objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="includePendingDeletion">specifies if pending deleted items should be included</param>
    public static ImpactCollection Get(EntityQuery query, ImpactLoadSpan loadSpan, bool includePendingDeletion)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (ImpactCollectionProvider collectionProvider = new ImpactCollectionProvider())
        return collectionProvider.Get(query, loadSpan, includePendingDeletion);
    }
  }
}
