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
  public class IncidentWorkflowImageCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated. This service offers no GetCount.
    /// </summary>
    private IncidentWorkflowImageCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentWorkflowImage objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentWorkflowImageCollection Get(IncidentWorkflowImageLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentWorkflowImageCollectionProvider collectionProvider = new IncidentWorkflowImageCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentWorkflowImage objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentWorkflowImageCollection Get(EntityQuery query, IncidentWorkflowImageLoadSpan loadSpan)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentWorkflowImageCollectionProvider collectionProvider = new IncidentWorkflowImageCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }


  }
}
