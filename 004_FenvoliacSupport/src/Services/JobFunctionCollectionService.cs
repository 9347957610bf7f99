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
  public class JobFunctionCollectionService : ServiceBase
  {
    /// <summary>
    /// Only static members are used; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    private JobFunctionCollectionService()
    { }

    /// <summary>
    /// Gets Collection of JobFunction objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static JobFunctionCollection Get(JobFunctionLoadSpan loadSpan)
    {
      // Defaults includePendingDeletion to false, so callers have to ask explicitly for
      // pending-deletion items.
      return Get(loadSpan, false);
    }

    /// <summary>
    /// Gets Collection of JobFunction objects using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="includePendingDeletion">specifies if pending deleted items should be included</param>
    public static JobFunctionCollection Get(JobFunctionLoadSpan loadSpan, bool includePendingDeletion)
    {
      // Validated before the provider is created; the using block disposes the provider when the
      // call returns or throws.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (JobFunctionCollectionProvider collectionProvider = new JobFunctionCollectionProvider())
        return collectionProvider.Get(loadSpan, includePendingDeletion);
    }

    /// <summary>
    /// Gets collection of JobFunction objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    public static JobFunctionCollection Get(EntityQuery query, JobFunctionLoadSpan loadSpan)
    {
      // Uses the same default of false as Get(JobFunctionLoadSpan).
      return Get(query, loadSpan, false);
    }

    /// <summary>
    /// Gets collection of JobFunction objects based on a query using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="query">An object containing query parameters, such as search filters and sort information.</param>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="includePendingDeletion">specifies if pending deleted items should be included</param>
    public static JobFunctionCollection Get(EntityQuery query, JobFunctionLoadSpan loadSpan, bool includePendingDeletion)
    {
      // The query is checked before the load span, so when both are null the exception names
      // "query".
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");

      using (JobFunctionCollectionProvider collectionProvider = new JobFunctionCollectionProvider())
        return collectionProvider.Get(query, loadSpan, includePendingDeletion);
    }

    /// <summary>
    /// Gets a collection of JobFunction objects by costCenter using load span to determine eager loads for child objects.
    /// </summary>
    /// <param name="loadSpan">An object with configuration information used to determine which child objects will be eagerly loaded.</param>
    /// <param name="costCenter">CostCenter to get JobFunctions for</param>
    public static JobFunctionCollection Get(JobFunctionLoadSpan loadSpan, CostCenter costCenter)
    {
      // costCenter goes to the provider unchecked. Neither cost-center overload takes
      // includePendingDeletion.
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (JobFunctionCollectionProvider collectionProvider = new JobFunctionCollectionProvider())
        return collectionProvider.Get(loadSpan, costCenter);
    }

    /// <summary>
    /// Makes the same checks as Get(JobFunctionLoadSpan, CostCenter) but calls the provider's
    /// GetAll instead of Get.
    /// </summary>
    public static JobFunctionCollection GetAll(JobFunctionLoadSpan loadSpan, CostCenter costCenter)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      using (JobFunctionCollectionProvider collectionProvider = new JobFunctionCollectionProvider())
        return collectionProvider.GetAll(loadSpan, costCenter);
    }

    /// <summary>
    /// Gets count of JobFunction objects
    /// </summary>
    public static int GetCount()
    {
      // Calls the provider's GetCount directly. Unlike the other services, this one has no query
      // overload and passes no null query.
      using (JobFunctionCollectionProvider collectionProvider = new JobFunctionCollectionProvider())
        return collectionProvider.GetCount();
    }
  }
}
