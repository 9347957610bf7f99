using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services to retrieve a collection of Location objects.
	/// </summary>
	public class LocationCollectionService : ServiceBase
	{
		#region constructor
		/// <summary>
		/// Prevents a default instance of the <see cref="LocationCollectionService"/> class from being created.
		/// </summary>
		private LocationCollectionService()
		{
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Gets a LocationCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>LocationCollection collection containing 0 or more items.</returns>
		public static LocationCollection Get(LocationLoadSpan loadSpan)
		{
			// Items pending deletion are left out by default; use the Boolean overload to include
			// recycle-bin items.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a LocationCollection collection.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>LocationCollection collection containing 0 or more items.</returns>
		public static LocationCollection Get(LocationLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (LocationCollectionProvider provider = new LocationCollectionProvider())
			{
				// The provider is disposed as the return leaves the using block, after Get has
				// produced the collection.
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a LocationCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>LocationCollection collection containing 0 or more items.</returns>
		public static LocationCollection Get(EntityQuery query, LocationLoadSpan loadSpan)
		{
			// Defaults to leaving out pending deletions and routes to the overload that checks the
			// query, so a null query is refused there.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a LocationCollection collection.
		/// </summary>
		/// <param name="query">The load query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the collection, otherwise they are not.</param>
		/// <returns>LocationCollection collection containing 0 or more items.</returns>
		public static LocationCollection Get(EntityQuery query, LocationLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// The query is refused before the load span is checked, so a call with both null
			// reports the query.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (LocationCollectionProvider provider = new LocationCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets locations for customer and eud.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="customer">The customer.</param>
		/// <param name="eudUrl">The eud URL.</param>
		/// <param name="loadIncidentLocations">if set to <c>true</c> [load incident locations].</param>
		/// <returns>LocationCollection.</returns>
		public static LocationCollection GetLocationsForCustomerAndEud(LocationLoadSpan loadSpan, Customer customer, String eudUrl, Boolean loadIncidentLocations)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The customer is validated as well as the span. eudUrl is not checked and reaches the
			// provider as given, null or empty included.
			ValidateEntity(customer, "customer", false);

			using (LocationCollectionProvider provider = new LocationCollectionProvider())
			{
				return provider.GetLocationsForCustomerAndEud(loadSpan, customer, eudUrl, loadIncidentLocations);
			}
		}

		/// <summary>
		/// Gets the locations with available reps.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>LocationCollection.</returns>
		public static LocationCollection GetLocationsWithAvailableReps(LocationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (LocationCollectionProvider provider = new LocationCollectionProvider())
			{
				return provider.GetLocationsWithAvailableReps(loadSpan);
			}
		}

		/// <summary>
		/// Gets the count of all Location objects in the database.
		/// </summary>
		/// <returns>Integer representing the count.</returns>
		public static Int32 GetCount()
		{
			// A null query counts every Location, leaving out items pending deletion.
			return GetCount(null, false);
		}

		/// <summary>
		/// Gets the count of all Location objects in the database.
		/// </summary>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the count, otherwise they are not.</param>
		/// <returns>
		/// Integer representing the count.
		/// </returns>
		public static Int32 GetCount(Boolean includePendingDeletion)
		{
			// Passing null as the query counts all Locations, with or without recycle-bin items as
			// chosen.
			return GetCount(null, includePendingDeletion);
		}

		/// <summary>
		/// Gets the count of all Location objects based on the specified EntityQuery.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns>Integer representing the count.</returns>
		public static Int32 GetCount(EntityQuery query)
		{
			return GetCount(query, false);
		}

		/// <summary>
		/// Gets the count of all Location objects based on the specified EntityQuery.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="includePendingDeletion">When true, items that have been deleted and exist in the recycle bin will be included in the count, otherwise they are not.</param>
		/// <returns>Integer representing the count.</returns>
		public static Int32 GetCount(EntityQuery query, Boolean includePendingDeletion)
		{
			// Unlike Get, nothing is checked here, and a null query is allowed; GetCount() and
			// GetCount(Boolean) depend on that to count without a filter.
			using (LocationCollectionProvider provider = new LocationCollectionProvider())
			{
				return provider.GetCollectionCount(query, includePendingDeletion);
			}
		}
		#endregion
	}
}
