namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type UrgencyImpactMappingCollection.
	/// </summary>
	public class UrgencyImpactMappingCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private UrgencyImpactMappingCollectionService() {}

		/// <summary>
		/// Gets a collection of UrgencyImpactMappings in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyImpactMappingLoadSpan"/>.</param>
		public static UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan)
		{
			// The load span is validated before a provider is created, so a rejected span never
			// opens one.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				// The provider is disposed on leaving the block, whether Get returns or throws.
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of UrgencyImpactMappings in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyImpactMappingLoadSpan"/>.</param>
		public static UrgencyImpactMappingCollection Get(EntityQuery query, UrgencyImpactMappingLoadSpan loadSpan)
		{
			// The query is checked ahead of the load span, so with both arguments null the
			// exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of UrgencyImpactMappings in the datasource matching the specified impact with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyImpactMappingLoadSpan"/>.</param>
		/// <param name="impact">The Impact entity to get the collection for.</param>
		public static UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Impact impact)
		{
			// A bare null second argument fits both this overload and the Urgency overload, so a
			// cast makes the choice explicit. Only the load span is validated here.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				return provider.Get(loadSpan, impact);
			}
		}

		/// <summary>
		/// Gets a collection of UrgencyImpactMappings in the datasource matching the specified urgency with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyImpactMappingLoadSpan"/>.</param>
		/// <param name="urgency">The Urgency entity to get the collection for.</param>
		public static UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Urgency urgency)
		{
			// Same shape as the Impact overload, and overload resolution picks between them by the
			// static type of the second argument.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				return provider.Get(loadSpan, urgency);
			}
		}

		/// <summary>
		/// Gets a collection of UrgencyImpactMappings in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyImpactMappingLoadSpan"/>.</param>
		/// <param name="urgency">The Urgency entity to get the collection for.</param>
		/// <param name="impact">The Impact entity to get the collection for.</param>
		public static UrgencyImpactMappingCollection Get(UrgencyImpactMappingLoadSpan loadSpan, Urgency urgency, Impact impact)
		{
			// This overload selects by urgency and impact together. Only the load span is
			// validated before the provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				return provider.Get(loadSpan, urgency, impact);
			}
		}
	
		/// <summary>
		/// Gets a count of all the UrgencyImpactMappings in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// A null query counts every mapping. GetCount(EntityQuery) forwards null without
			// rejecting it.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the UrgencyImpactMappings in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(UrgencyImpactMappingCollectionProvider provider = new UrgencyImpactMappingCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
