using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of RepWorkHistory objects.
	/// </summary>
	public class RepWorkHistoryCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="RepWorkHistoryCollectionService"/> class from being created.
		/// </summary>
		private RepWorkHistoryCollectionService()
		{
		}
		#endregion

		#region helper methods
		#region Get()
		/// <summary>
		/// Gets a RepWorkHistoryCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>RepWorkHistoryCollection collection containing 0 or more items.</returns>
		public static RepWorkHistoryCollection Get(RepWorkHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepWorkHistoryCollectionProvider provider = new RepWorkHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a RepWorkHistoryCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>RepWorkHistoryCollection collection containing 0 or more items.</returns>
		public static RepWorkHistoryCollection Get(EntityQuery query, RepWorkHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				// The query is refused before the load span is checked, so a call with both null
				// reports the query.
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepWorkHistoryCollectionProvider provider = new RepWorkHistoryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a RepWorkHistoryCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="incidentNumber">The incident number.</param>
		/// <returns>RepWorkHistoryCollection collection containing 0 or more items.</returns>
		public static RepWorkHistoryCollection Get(RepWorkHistoryLoadSpan loadSpan, String incidentNumber)
		{
			// incidentNumber is not checked; a null or empty value reaches the provider. The span
			// comes first here, unlike the query overload.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (RepWorkHistoryCollectionProvider provider = new RepWorkHistoryCollectionProvider())
			{
				return provider.Get(loadSpan, incidentNumber);
			}
		}
		#endregion

		/// <summary>
		/// Gets the count of all RepWorkHistory objects in the database.
		/// </summary>
		/// <returns>Integer representing the count.</returns>
		public static Int32 GetCount()
		{
			// The cast picks the EntityQuery overload; a null query counts every RepWorkHistory
			// item.
			return GetCount((EntityQuery)null);
		}

		/// <summary>
		/// Gets the count of all RepWorkHistory objects based on the specified EntityQuery.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns>Integer representing the count.</returns>
		public static Int32 GetCount(EntityQuery query)
		{
			// The query is not checked here, so GetCount() can pass null.
			using (RepWorkHistoryCollectionProvider provider = new RepWorkHistoryCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		#endregion
	}
}
