using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// Data retrieval class for the <c cref="ChangeConfigurationCollection">ChangeConfigurationCollection</c> Entity.
  /// </summary>
  internal class ChangeConfigurationCollectionProvider : ChangeConfigurationProviderBase
  {
    #region Loads by ChangeConfigurationLoadSpan

    /// <summary>
    /// Loads the <c>ChangeConfigurationCollection</c> using 
    /// the provided load span.
    /// </summary>
    /// <param name="loadSpan">The load span to use.</param>
    /// <returns>The <c>ChangeConfigurationCollection</c> that loaded.</returns>
    internal ChangeConfigurationCollection Get(ChangeConfigurationLoadSpan loadSpan)
    {
      // if your Load Span is null, we don't want to continue
      ValidateLoadSpan(loadSpan, "loadSpan");

      // The overload without a query passes null to LoadCollection, which the other overload never
      // does.
      return LoadCollection(loadSpan, null);
    }

    /// <summary>
    /// Loads the <c>EntityCollection</c> using 
    /// the provided query and load span.
    /// </summary>
    /// <param name="query">The query to use.</param>
    /// <param name="loadSpan">The load span to use.</param>
    /// <returns>The <c>ChangeConfigurationCollection</c> that loaded.</returns>
    internal ChangeConfigurationCollection Get(EntityQuery query, ChangeConfigurationLoadSpan loadSpan)
    {
      // A null query is rejected here instead of being passed on, so only the query-less overload
      // can hand LoadCollection a null query.
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      // if your Load Span is null, we don't want to continue
      ValidateLoadSpan(loadSpan, "loadSpan");

      return LoadCollection(loadSpan, query);
    }
    #endregion

    /// <summary>
    /// Inherits the single-record provider's data definitions, so both providers share the same
    /// definitions.
    /// </summary>
    private class DataDefinitions : ChangeConfigurationProvider.DataDefinitions
    {
    }
  }
}
