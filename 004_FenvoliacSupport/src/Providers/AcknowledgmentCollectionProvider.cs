using System;
using System.Collections.Concurrent;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{

/// &lt;summary&gt;
/// Retrieves collections of acknowledgment entities from the data persistence layer, either all of them or those matching a query, as described by a load span
/// &lt;/summary&gt;
internal class AcknowledgmentCollectionProvider : AcknowledgmentProviderBase
{
#region Nested Types
    private class DataDefinitions : AcknowledgmentProvider.DataDefinitions
    {
    }
#endregion
#region Read Methods
    internal AcknowledgmentCollection Get(AcknowledgmentLoadSpan loadSpan)
    {
        this.ValidateLoadSpan(loadSpan, "loadSpan");
        // A null query makes LoadCollection return every acknowledgment, with no filter.
        return this.LoadCollection(loadSpan, null);
    }
    internal AcknowledgmentCollection Get(EntityQuery query, AcknowledgmentLoadSpan loadSpan)
    {
        // Rejected here so a missing query fails loudly instead of silently widening the result to
        // all acknowledgments.
        if (query == null) throw new System.ArgumentNullException("query");
        this.ValidateLoadSpan(loadSpan, "loadSpan");
        return this.LoadCollection(loadSpan, query);
    }
#endregion
}
}
