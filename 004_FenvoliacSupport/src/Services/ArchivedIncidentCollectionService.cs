using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the ArchivedIncident business entity.
  /// </summary>
  public class ArchivedIncidentCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private ArchivedIncidentCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static ArchivedIncidentCollection Get(ArchivedIncidentLoadSpan loadSpan)
    {
      // The span is checked before a provider is created, so an invalid span fails without opening
      // one.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ArchivedIncidentCollectionProvider provider = new ArchivedIncidentCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static ArchivedIncidentCollection Get(EntityQuery query, ArchivedIncidentLoadSpan loadSpan)
    {
      // A null query is rejected here. Only GetCount treats null as the default query.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ArchivedIncidentCollectionProvider provider = new ArchivedIncidentCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static ArchivedIncidentCollection Get(EntityQuery query, ArchivedIncidentLoadSpan loadSpan, int commandTimeout)
    {
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (ArchivedIncidentCollectionProvider provider = new ArchivedIncidentCollectionProvider())
      {
        // commandTimeout is handed to the provider unchanged. Its unit and limits are the
        // provider's.
        return provider.Get(query, loadSpan, commandTimeout);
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
      // No load span is involved in counting, so nothing is validated first.
      using (ArchivedIncidentCollectionProvider provider = new ArchivedIncidentCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
