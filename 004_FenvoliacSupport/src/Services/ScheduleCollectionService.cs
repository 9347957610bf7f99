using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of Schedule objects.
	/// </summary>
	public class ScheduleCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="ScheduleCollectionService"/> class from being created.
		/// </summary>
		private ScheduleCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a ScheduleCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ScheduleCollection collection containing 0 or more items.</returns>
		public static ScheduleCollection Get(ScheduleLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScheduleCollectionProvider provider = new ScheduleCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a ScheduleCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>ScheduleCollection collection containing 0 or more items.</returns>
		public static ScheduleCollection Get(EntityQuery query, ScheduleLoadSpan loadSpan)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScheduleCollectionProvider provider = new ScheduleCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a ScheduleCollection collection containing items of the specified ScheduleType.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="scheduleType">Type of the schedule.</param>
		/// <param name="isCompleted">if set to <c>true</c> [is completed].</param>
		/// <returns>ScheduleCollection collection containing items of the specified type.</returns>
		public static ScheduleCollection GetByScheduleType(ScheduleLoadSpan loadSpan, ScheduleType scheduleType, Boolean isCompleted)
		{
			// Only the span is checked. scheduleType and isCompleted go to the provider as given,
			// and a null scheduleType reaches it unchanged.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScheduleCollectionProvider provider = new ScheduleCollectionProvider())
			{
				return provider.GetByScheduleType(loadSpan, scheduleType, isCompleted);
			}
		}
		#endregion
	}
}
