using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class IncidentApprovalHistoryCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentApprovalHistoryCollectionService()
    {
    }

    /// <summary>
    /// Gets Collection of IncidentApprovalHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentApprovalHistoryCollection Get(IncidentApprovalHistoryLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentApprovalHistoryCollectionProvider collectionProvider = new IncidentApprovalHistoryCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentApprovalHistory objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentApprovalHistoryCollection Get(EntityQuery query, IncidentApprovalHistoryLoadSpan loadSpan)
    {
      // Get rejects a null query, but GetCount accepts one. This check comes first, so when both
      // are null the exception names "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentApprovalHistoryCollectionProvider collectionProvider = new IncidentApprovalHistoryCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets Collection of IncidentApprovalHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="incidentNumber">Incident Number</param>
    public static IncidentApprovalHistoryCollection Get(IncidentApprovalHistoryLoadSpan loadSpan, string incidentNumber)
    {
      // No query is built here; the incident number goes to the provider unchecked.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentApprovalHistoryCollectionProvider collectionProvider = new IncidentApprovalHistoryCollectionProvider())
        return collectionProvider.Get(loadSpan, incidentNumber);
    }

    /// <summary>
    /// Gets Count of IncidentApprovalHistory objects
    /// </summary>
    public static int GetCount()
    {
      // Passes a null query on purpose, so GetCount(EntityQuery) has to keep accepting null.
      return GetCount(null);
    }

    /// <summary>
    /// Gets count of IncidentApprovalHistory objects based on a query
    /// </summary>
    public static int GetCount(EntityQuery query)
    {
      using (IncidentApprovalHistoryCollectionProvider collectionProvider = new IncidentApprovalHistoryCollectionProvider())
        return collectionProvider.GetCollectionCount(query);
    }
  }
}
