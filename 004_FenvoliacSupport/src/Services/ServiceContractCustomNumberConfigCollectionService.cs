namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractCustomNumberConfigCollection.
	/// </summary>
	public class ServiceContractCustomNumberConfigCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractCustomNumberConfigCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNumberConfigs in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNumberConfigLoadSpan"/>.</param>
		public static ServiceContractCustomNumberConfigCollection Get(ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			// The load span is checked before the provider exists, so a rejected span never
			// creates one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The provider is disposed when the block ends, after the collection has been returned
			// from Get.
			using(ServiceContractCustomNumberConfigCollectionProvider provider = new ServiceContractCustomNumberConfigCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractCustomNumberConfigs in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractCustomNumberConfigLoadSpan"/>.</param>
		public static ServiceContractCustomNumberConfigCollection Get(EntityQuery query, ServiceContractCustomNumberConfigLoadSpan loadSpan)
		{
			// The query is checked first, so with both arguments null the exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractCustomNumberConfigCollectionProvider provider = new ServiceContractCustomNumberConfigCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNumberConfigs in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// Null stands for "no filter". GetCount(EntityQuery) does not reject it, unlike the
			// Get overload with a query.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractCustomNumberConfigs in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(ServiceContractCustomNumberConfigCollectionProvider provider = new ServiceContractCustomNumberConfigCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
