using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Service used to make single calls to data layer to handle processing around entity collections.
  /// </summary>
  public class HeadlineEntryAuditHistoryCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private HeadlineEntryAuditHistoryCollectionService()
    {
    }

    /// <summary>
    /// Gets Collection of HeadlineEntryAuditHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static HeadlineEntryAuditHistoryCollection Get(HeadlineEntryAuditHistoryLoadSpan loadSpan)
    {
      // The load span is validated before the provider is created, so a rejected one never opens a
      // provider.
      ValidateLoadSpan(loadSpan, "loadSpan");

      // The using block disposes the provider once the call returns, and also when it throws.
      using (HeadlineEntryAuditHistoryCollectionProvider collectionProvider = new HeadlineEntryAuditHistoryCollectionProvider())
        return collectionProvider.Get(loadSpan);
    }

    /// <summary>
    /// Gets collection of HeadlineEntryAuditHistory objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static HeadlineEntryAuditHistoryCollection Get(EntityQuery query, HeadlineEntryAuditHistoryLoadSpan loadSpan)
    {
      // Get rejects a null query, but GetCount accepts one. This check runs before the load span
      // check, so when both are null the exception names "query".
      if (query == null)
        throw new System.ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (HeadlineEntryAuditHistoryCollectionProvider collectionProvider = new HeadlineEntryAuditHistoryCollectionProvider())
        return collectionProvider.Get(query, loadSpan);
    }

    /// <summary>
    /// Gets Count of HeadlineEntryAuditHistory objects
    /// </summary>
    public static int GetCount()
    {
      // Passes a null query on purpose, so GetCount(EntityQuery) has to keep accepting null.
      return GetCount(null);
    }

    /// <summary>
    /// Gets count of HeadlineEntryAuditHistory objects based on a query
    /// </summary>
    public static int GetCount(EntityQuery query)
    {
      using (HeadlineEntryAuditHistoryCollectionProvider collectionProvider = new HeadlineEntryAuditHistoryCollectionProvider())
        return collectionProvider.GetCollectionCount(query);
    }

    /// <summary>
    /// Gets Collection of HeadlineEntryAuditHistory objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="headlineSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="entryID">The HeadlineEntry Identifier</param>
    public static HeadlineEntryAuditHistoryCollection Get(HeadlineEntryAuditHistoryLoadSpan headlineSpan, int entryID)
    {
      // No query is built here; the entry identifier goes to the provider unchecked.
      ValidateLoadSpan(headlineSpan, "loadSpan");

      using (HeadlineEntryAuditHistoryCollectionProvider collectionProvider = new HeadlineEntryAuditHistoryCollectionProvider())
        return collectionProvider.Get(headlineSpan, entryID);
    }
  }
}
