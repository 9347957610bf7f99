namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type StatusTimelineEventCollection.
	/// </summary>
	public class StatusTimelineEventCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private StatusTimelineEventCollectionService() {}

		/// <summary>
		/// Gets a collection of StatusTimelineEvents in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="StatusTimelineEventLoadSpan"/>.</param>
		public static StatusTimelineEventCollection Get(StatusTimelineEventLoadSpan loadSpan)
		{
			// The load span is validated before a provider is constructed, so a rejected span
			// never opens one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The provider is disposed when the block is left, whether Get returns or throws.
			using(StatusTimelineEventCollectionProvider provider = new StatusTimelineEventCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of StatusTimelineEvents in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="StatusTimelineEventLoadSpan"/>.</param>
		public static StatusTimelineEventCollection Get(EntityQuery query, StatusTimelineEventLoadSpan loadSpan)
		{
			// The query is checked first, so with both arguments null the exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(StatusTimelineEventCollectionProvider provider = new StatusTimelineEventCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the StatusTimelineEvents in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// Null means no filter and counts every event. The overload below accepts null, unlike
			// Get(EntityQuery, loadSpan).
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the StatusTimelineEvents in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(StatusTimelineEventCollectionProvider provider = new StatusTimelineEventCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
