using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
 /// <summary>
  /// Represents an instance of the AssetRDBIntegrationDefinition business entity.
  /// </summary>
  public class AssetRDBIntegrationDefinitionCollectionService : ServiceBase
  {
    #region Constructors

    /// <summary>
    /// The private constructor leaves the class usable only through its static members.
    /// </summary>
    private AssetRDBIntegrationDefinitionCollectionService()
    {
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Gets a collection of resources by using the default <c>EntityQuery</c>.
    /// </summary>
    public static AssetRDBIntegrationDefinitionCollection Get(AssetRDBIntegrationDefinitionLoadSpan loadSpan)
    {
      // The span is validated before the provider is created, so an invalid span opens nothing.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetRDBIntegrationDefinitionCollectionProvider provider = new AssetRDBIntegrationDefinitionCollectionProvider())
      {
        return provider.Get(loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of resources using the specified <c>EntityQuery</c> to filter and/or sort the results.
    /// </summary>
    public static AssetRDBIntegrationDefinitionCollection Get(EntityQuery query, AssetRDBIntegrationDefinitionLoadSpan loadSpan)
    {
      // A null query is rejected here, while GetCount accepts null as the default.
      if (query == null)
        throw new ArgumentNullException("query");

      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetRDBIntegrationDefinitionCollectionProvider provider = new AssetRDBIntegrationDefinitionCollectionProvider())
      {
        return provider.Get(query, loadSpan);
      }
    }

    /// <summary>
    /// Gets a collection of definitions whose schedule indicates they should be run now.
    /// </summary>
    public static AssetRDBIntegrationDefinitionCollection GetDefinitionsToRun(AssetRDBIntegrationDefinitionLoadSpan loadSpan)
    {
      // The decision about which schedules are due is made by the provider. This method only
      // validates the span and passes it on.
      ValidateLoadSpan(loadSpan, "loadSpan");
      using (AssetRDBIntegrationDefinitionCollectionProvider provider = new AssetRDBIntegrationDefinitionCollectionProvider())
      {
        return provider.GetDefinitionsToRun(loadSpan);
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
      using (AssetRDBIntegrationDefinitionCollectionProvider provider = new AssetRDBIntegrationDefinitionCollectionProvider())
      {
        return provider.GetCollectionCount(query);
      }
    }

    #endregion Public Methods
  }
}
