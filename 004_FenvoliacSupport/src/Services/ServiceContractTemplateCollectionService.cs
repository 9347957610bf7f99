namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type ServiceContractTemplateCollection.
	/// </summary>
	public class ServiceContractTemplateCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private ServiceContractTemplateCollectionService() {}

		/// <summary>
		/// Gets a collection of ServiceContractTemplates in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractTemplateLoadSpan"/>.</param>
		public static ServiceContractTemplateCollection Get(ServiceContractTemplateLoadSpan loadSpan)
		{
			// Callers use only the static members, since the constructor is private. The load span
			// is validated before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The provider is disposed on leaving the block, after the collection has been
			// produced.
			using(ServiceContractTemplateCollectionProvider provider = new ServiceContractTemplateCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of ServiceContractTemplates in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="ServiceContractTemplateLoadSpan"/>.</param>
		public static ServiceContractTemplateCollection Get(EntityQuery query, ServiceContractTemplateLoadSpan loadSpan)
		{
			// The query is checked first, so with both arguments null the exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(ServiceContractTemplateCollectionProvider provider = new ServiceContractTemplateCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractTemplates in the datasource.
		/// </summary>
		public static Int32 GetCount()
		{
			// A null query counts every template. GetCount(EntityQuery) forwards null without
			// rejecting it.
			return GetCount(null);
		}
	
		/// <summary>
		/// Gets a count of all the ServiceContractTemplates in the datasource matching the criteria.
		/// </summary>
        public static Int32 GetCount(EntityQuery query)
        {
			using(ServiceContractTemplateCollectionProvider provider = new ServiceContractTemplateCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
        }
	}
}
