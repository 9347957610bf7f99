/*
 * Loads collections of category timeline events for a load span, either unfiltered or narrowed by
 * an entity query, validating the span before handing it to LoadCollection.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class CategoryTimelineEventCollectionProvider : CategoryTimelineEventProviderBase
	{
		internal CategoryTimelineEventCollection Get(CategoryTimelineEventLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// Unlike the one-argument overload, a query is required here, so null fails before the
		/// span is checked.
		/// </summary>
		internal CategoryTimelineEventCollection Get(EntityQuery query, CategoryTimelineEventLoadSpan loadSpan)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		#region DataDefinitions Class
		private class DataDefinitions : CategoryTimelineEventProvider.DataDefinitions { }
		#endregion
	}
}
