/*
 * Loads incident attachment collections described by a load span, optionally filtered by an entity
 * query. Both overloads check their arguments, then hand off to the inherited LoadCollection,
 * where the unfiltered overload supplies null as the query.
 */
namespace Fenvolia.cSupport.Providers
{
  using System;

  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.Collections;
  using Fenvolia.cSupport.Entities.LoadSpans;


  internal class IncidentAttachmentCollectionProvider : Providers.Generated.IncidentAttachmentProviderBase
  {
    internal IncidentAttachmentCollection Get(IncidentAttachmentLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");
      return this.LoadCollection(loadSpan, null);
    }

    internal IncidentAttachmentCollection Get(EntityQuery query, IncidentAttachmentLoadSpan loadSpan)
    {
      // The query is checked before the load span, so a call with both missing reports the query.
      if (query == null)
        throw new ArgumentNullException("query");

      this.ValidateLoadSpan(loadSpan, "loadSpan");
      return this.LoadCollection(loadSpan, query);
    }

    private class DataDefinitions : Providers.IncidentAttachmentProvider.DataDefinitions
    {
    }
  }
}
