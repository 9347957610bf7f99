/*
 * Loads AssigneeTimelineEvent collections through the base class's LoadCollection, either
 * unfiltered or filtered by an EntityQuery, after checking the load span.
 */
using System;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers {
	/// <summary>
	/// Entity provider class for <see cref="AssigneeTimelineEvent">AssigneeTimelineEvents</see>.
	/// </summary>
	internal class AssigneeTimelineEventCollectionProvider : AssigneeTimelineEventProviderBase {
		internal AssigneeTimelineEventCollection Get(AssigneeTimelineEventLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The query is passed as a typed null, so this load runs without a filter.
			return LoadCollection(loadSpan, (EntityQuery)null);
		}
		
		internal AssigneeTimelineEventCollection Get(EntityQuery query, AssigneeTimelineEventLoadSpan loadSpan) {
			// A null query is rejected rather than quietly becoming the unfiltered load.
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		private class DataDefinitions : AssigneeTimelineEventProvider.DataDefinitions {
		}
	}
}
