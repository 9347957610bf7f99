/*
 * Loads attachment collections through the base class's LoadCollection, either with no query or
 * with a caller-supplied EntityQuery. Both overloads validate the load span before loading. Only
 * the query overload rejects a null query.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentCustomNotificationAttachmentCollectionProvider :
		IncidentCustomNotificationAttachmentProviderBase
	{
		internal IncidentCustomNotificationAttachmentCollection Get(IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The explicit cast gives the null argument the EntityQuery type for the call.
			return LoadCollection(loadSpan, (EntityQuery)null);
		}

		internal IncidentCustomNotificationAttachmentCollection Get(EntityQuery query, IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query throws
			// ArgumentNullException even when the span is also invalid.
			if(query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		private class DataDefinitions : IncidentCustomNotificationAttachmentProvider.DataDefinitions
		{
			public DataDefinitions() : base() {}
		}
	}
}
