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
  public class IncidentAttachmentCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private IncidentAttachmentCollectionService()
    { }

    /// <summary>
    /// Gets Collection of IncidentAttachment objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentAttachmentCollection Get(IncidentAttachmentLoadSpan loadSpan)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentAttachmentCollectionProvider collectionProvider = new IncidentAttachmentCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentAttachment objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentAttachmentCollection Get(EntityQuery query, IncidentAttachmentLoadSpan loadSpan)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentAttachmentCollectionProvider collectionProvider = new IncidentAttachmentCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentAttachments by incident based  on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="incident">An incident to get IncidentAttachments for</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentAttachmentCollection Get(Incident incident,
      IncidentAttachmentLoadSpan loadSpan)
    {
      // incident must not be null. Number is read before the load span is checked, so a null
      // incident throws NullReferenceException first.
      return Get(incident.Number, loadSpan);
    }

    /// <summary>
    /// Gets collection of IncidentAttachments by incident based  on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="incidentNumber">An incident number to get IncidentAttachments for</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static IncidentAttachmentCollection Get(string incidentNumber,
      IncidentAttachmentLoadSpan loadSpan)
    {
      // incidentNumber is not checked here; a null value goes into the filter as it is.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (IncidentAttachmentCollectionProvider collectionProvider = new IncidentAttachmentCollectionProvider())
      {
        // The query is built inside the using block and holds a single criterion on the "Number"
        // field. No sort order is set.
        EntityQuery query = new EntityQuery();
        EntityQuery.SearchFilterCriteria criteria = new EntityQuery.SearchFilterCriteria("Number",
          EntityQuery.SearchFilterCondition.Is, incidentNumber);
        query.SearchFilters.Add(criteria);

        return collectionProvider.Get(query, loadSpan);
      }
    }
  }
}
