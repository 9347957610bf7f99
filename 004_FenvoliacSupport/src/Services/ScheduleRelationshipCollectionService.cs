using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of ScheduleRelationship objects.
	/// </summary>
	public class ScheduleRelationshipCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="ScheduleRelationshipCollectionService"/> class from being created.
		/// </summary>
		private ScheduleRelationshipCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a ScheduleRelationshipCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ScheduleRelationshipCollection collection containing 0 or more items.</returns>
		public static ScheduleRelationshipCollection Get(ScheduleRelationshipLoadSpan loadSpan)
		{
			// If ValidateLoadSpan throws, no provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScheduleRelationshipCollectionProvider provider = new ScheduleRelationshipCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a ScheduleRelationshipCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ScheduleRelationshipCollection collection containing 0 or more items.</returns>
		public static ScheduleRelationshipCollection Get(EntityQuery query, ScheduleRelationshipLoadSpan loadSpan)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScheduleRelationshipCollectionProvider provider = new ScheduleRelationshipCollectionProvider())
			{
				// The provider is disposed as the return leaves the using block, after Get has
				// produced the collection.
				return provider.Get(query, loadSpan);
			}
		}
		#endregion
	}
}
