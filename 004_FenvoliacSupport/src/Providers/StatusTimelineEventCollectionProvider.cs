using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
  /// <summary>
  /// Data provider class for StatusTimelineEvents.
  /// </summary>
  internal class StatusTimelineEventCollectionProvider : StatusTimelineEventProviderBase {
    /// <summary>
    /// Get the requested collection from the database.
    /// </summary>
    /// <param name="loadSpan">The load span that defines the type and amount of data that should be pulled from the database.</param>
    /// <returns>A collection with the requested data.</returns>
    internal StatusTimelineEventCollection Get(StatusTimelineEventLoadSpan loadSpan) {
      ValidateLoadSpan(loadSpan, "loadSpan");
      // A null query is how this overload requests every event rather than a filtered set.
      return LoadCollection(loadSpan, null);
    }

    /// <summary>
    /// Get the requested collection from the database.
    /// </summary>
    /// <param name="query">The query.</param>
    /// <param name="loadSpan">The load span that defines the type and amount of data that should be pulled from the database.</param>
    /// <returns>A collection with the requested data.</returns>
    internal StatusTimelineEventCollection Get(EntityQuery query, StatusTimelineEventLoadSpan loadSpan) {
      // Null is rejected here so a missing query fails fast instead of silently loading all
      // events. It is checked before the load span, so if both are null the error names query.
      if(query == null) { throw new ArgumentNullException("query"); }
      ValidateLoadSpan(loadSpan, "loadSpan");
      return LoadCollection(loadSpan, query);
    }
    
    /// <inheritdoc />
    private class DataDefinitions : StatusTimelineEventProvider.DataDefinitions {}
  }
}
