using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the ChangeApprovalHistory business entity.
  /// </summary>
  public class ChangeApprovalHistoryCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private ChangeApprovalHistoryCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static ChangeApprovalHistoryCollection Get(ChangeApprovalHistoryLoadSpan loadSpan)
    {
      // The span is validated before the provider is created.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ChangeApprovalHistoryCollectionProvider provider = new ChangeApprovalHistoryCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static ChangeApprovalHistoryCollection Get(EntityQuery query, ChangeApprovalHistoryLoadSpan loadSpan)
    {
      // A null query is rejected here, while GetCount accepts null as the default.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ChangeApprovalHistoryCollectionProvider provider = new ChangeApprovalHistoryCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of Change Approval History entities for a change.
    /// </summary>
    /// <param name="change">The change.</param>
    /// <param name="loadSpan">The load span.</param>
    /// <returns></returns>
    public static ChangeApprovalHistoryCollection Get(Change change, ChangeApprovalHistoryLoadSpan loadSpan)
    {
      // Only the change number is used. A null change throws NullReferenceException here rather
      // than ArgumentNullException.
      return Get(loadSpan, change.Number);
    }

    /// <summary>
    /// Gets a collection of Change Approval History entities for a change.
    /// </summary>
    /// <param name="loadSpan">The load span.</param>
    /// <param name="changeNumber">The number of the associated change.</param>
    /// <returns></returns>
    public static ChangeApprovalHistoryCollection Get(ChangeApprovalHistoryLoadSpan loadSpan, string changeNumber)
    {
      // Only the span is validated. A null or empty changeNumber goes to the provider as given,
      // and the provider decides what it matches.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ChangeApprovalHistoryCollectionProvider provider = new ChangeApprovalHistoryCollectionProvider())
      {
        return provider.Get(loadSpan, changeNumber);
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
      // Counting takes no load span, so nothing is validated first.
      using (ChangeApprovalHistoryCollectionProvider provider = new ChangeApprovalHistoryCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
