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
  public class IncidentCorrespondenceHistoryCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentCorrespondenceHistoryCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentCorrespondenceHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentCorrespondenceHistoryCollection Get(IncidentCorrespondenceHistoryLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCorrespondenceHistoryCollectionProvider collectionProvider = new IncidentCorrespondenceHistoryCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets Collection of IncidentCorrespondenceHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="incidentNumber">Incident Number</param>
    public static IncidentCorrespondenceHistoryCollection Get(IncidentCorrespondenceHistoryLoadSpan loadSpan, string incidentNumber)
    {
      // No query is built here; the incident number goes to the provider unchecked.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCorrespondenceHistoryCollectionProvider collectionProvider = new IncidentCorrespondenceHistoryCollectionProvider())
        return collectionProvider.Get(loadSpan, incidentNumber);
    }

    /// <summary>
    /// Gets collection of IncidentCorrespondenceHistory objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentCorrespondenceHistoryCollection Get(EntityQuery query, IncidentCorrespondenceHistoryLoadSpan loadSpan)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query". This service offers no GetCount.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentCorrespondenceHistoryCollectionProvider collectionProvider = new IncidentCorrespondenceHistoryCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }
  }
}
