namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractNotificationCollection.
	/// </summary>
	public class ServiceContractNotificationCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractNotificationCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractNotifications in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractNotificationLoadSpan"/>.</param>
		public static ServiceContractNotificationCollection Get(ServiceContractNotificationLoadSpan loadSpan)
		{
			// The load span is validated before a provider is constructed, so a bad span never
			// opens one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Disposal follows the return of Get, and also runs if Get throws.
			using(ServiceContractNotificationCollectionProvider provider = new ServiceContractNotificationCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractNotifications in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractNotificationLoadSpan"/>.</param>
		public static ServiceContractNotificationCollection Get(EntityQuery query, ServiceContractNotificationLoadSpan loadSpan)
		{
			// The query is checked ahead of the load span, so with both null the exception names
			// query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractNotificationCollectionProvider provider = new ServiceContractNotificationCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractNotifications in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// A null query counts every notification. The overload below forwards null without
			// checking it.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractNotifications in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(ServiceContractNotificationCollectionProvider provider = new ServiceContractNotificationCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
