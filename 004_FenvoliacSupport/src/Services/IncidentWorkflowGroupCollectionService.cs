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
  public class IncidentWorkflowGroupCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentWorkflowGroupCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentWorkflowGroup objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentWorkflowGroupCollection Get(IncidentWorkflowGroupLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentWorkflowGroupCollectionProvider collectionProvider = new IncidentWorkflowGroupCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentWorkflowGroup objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentWorkflowGroupCollection Get(EntityQuery query, IncidentWorkflowGroupLoadSpan loadSpan)
    {
      // Get rejects a null query, but GetCount accepts one. This check comes first, so when both
      // are null the exception names "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentWorkflowGroupCollectionProvider collectionProvider = new IncidentWorkflowGroupCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets Count of IncidentWorkflowGroup objects
    /// </summary>
    public static int GetCount()
    {
      // Passes a null query on purpose, so GetCount(EntityQuery) has to keep accepting null.
      return GetCount(null);
    }

    /// <summary>
    /// Gets count of IncidentWorkflowGroup objects based on a query
    /// </summary>
    public static int GetCount(EntityQuery query)
    {
      using (IncidentWorkflowGroupCollectionProvider collectionProvider = new IncidentWorkflowGroupCollectionProvider())
        return collectionProvider.GetCollectionCount(query);
    }
  }
}
