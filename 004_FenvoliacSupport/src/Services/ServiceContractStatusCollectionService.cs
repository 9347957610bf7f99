namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractStatusCollection.
	/// </summary>
	public class ServiceContractStatusCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractStatusCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractStatuses in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		public static ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan)
		{
			// This overload excludes statuses pending deletion by default. The chain goes on
			// through Get(loadSpan, bool) to position ordering and the four type flags.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of all ServiceContractStatuses matching the specified criteria.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
		public static ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			// Ordering by position is the default for every overload that has neither a query nor
			// an orderByPosition argument.
			return Get(loadSpan, includePendingDeletion, true);
		}

		/// <summary>
		/// Gets a collection of ServiceContractStatuses in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		public static ServiceContractStatusCollection Get(EntityQuery query, ServiceContractStatusLoadSpan loadSpan)
		{
			// The query path has no types or ordering argument. Only pending deletion can be
			// chosen, and it is excluded by default here.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of all ServiceContractStatuses matching the specified criteria.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
		public static ServiceContractStatusCollection Get(EntityQuery query, ServiceContractStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The query is rejected before the load span is checked, so with both null the
			// exception names query. The three query-less overloads never reach this check.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractStatusCollectionProvider provider = new ServiceContractStatusCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a collection of all ServiceContractStatuses matching the specified criteria.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
		/// <param name="orderByPosition">If set to <c>true</c> order results by position.</param>
		public static ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan, bool includePendingDeletion, bool orderByPosition)
		{
			// Every status type is combined with bitwise OR, so statuses of all types are
			// requested. Example: Get(span) ends here as Get(span, all four flags, false, true).
			return Get(loadSpan, ServiceContractStatusTypes.Active | ServiceContractStatusTypes.Inactive | ServiceContractStatusTypes.Suspended | ServiceContractStatusTypes.Expired, includePendingDeletion, orderByPosition);
		}

		/// <summary>
		/// Gets a collection of all ServiceContractStatuses matching the specified criteria.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		/// <param name="types">Delimited enum of service contract status types to return. OR operator...<c>ServiceContractStatusTypes.Active|ServiceContractStatusTypes.Closed</c></param>
		public static ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan, ServiceContractStatusTypes types)
		{
			// The given types are used, pending deletion is excluded and results are ordered by
			// position. Per the parameter documentation, Active|Closed returns statuses of those
			// two types only.
			return Get(loadSpan, types, false, true);
		}

		/// <summary>
		/// Gets a collection of all ServiceContractStatuses matching the specified criteria.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractStatusLoadSpan"/>.</param>
		/// <param name="types">Delimited enum of service contract status types to return. OR operator...<c>ServiceContractStatusTypes.Active|ServiceContractStatusTypes.Closed</c></param>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
		/// <param name="orderByPosition">If set to <c>true</c> order results by position.</param>
		public static ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan, ServiceContractStatusTypes types, bool includePendingDeletion, bool orderByPosition)
		{
			// This is the end of the query-less chain. The load span is validated before the
			// provider is constructed.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractStatusCollectionProvider provider = new ServiceContractStatusCollectionProvider())
			{
				// The provider is disposed after the collection is returned, and also when Get
				// throws.
				return provider.Get(loadSpan, types, includePendingDeletion, orderByPosition);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractStatuses in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// Counts without a query filter and excludes pending deletion, the same default the
			// Get overloads use.
			return GetCount(null, false);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractStatuses in the datasource.
		/// </summary>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
		public static Int32 GetCount(Boolean includePendingDeletion)
		{
			// A null query means every status is counted. Only the pending-deletion choice comes
			// from the caller.
			return GetCount(null, includePendingDeletion);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractStatuses in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
            // Pending deletion is excluded unless the two-argument overload is called with true.
            return GetCount(query, false);
        }
	
		/// <summary>
		/// Gets a count of all the ServiceContractStatuses in the datasource matching the criteria.
		/// </summary>
		/// <param name="includePendingDeletion"><c>True</c> to include <see cref="ServiceContractStatus "/>s that are pending deletion, <c>False</c> to exclude them.</param>
        public static Int32 GetCount(EntityQuery query, Boolean includePendingDeletion)
        {
			// There is no null check on query here, because the overloads above pass null to count
			// without a filter.
			using(ServiceContractStatusCollectionProvider provider = new ServiceContractStatusCollectionProvider())
			{
				return provider.GetCollectionCount(query, includePendingDeletion);
			}
        }
	}
}
