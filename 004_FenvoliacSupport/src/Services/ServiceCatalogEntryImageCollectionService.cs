namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Runtime;
	using System.Web;
	using System.Web.Security;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Provides methods that operate on ServiceCatalogEntryImage collections.
	/// </summary>
	public class ServiceCatalogEntryImageCollectionService : ServiceBase
	{
	
		#region constructor
		
		/// <summary>
		/// The constructor is private because the class only exposes static methods, so no
		/// instances are ever created.
		/// </summary>
		private ServiceCatalogEntryImageCollectionService() {}
		
		#endregion constructor
		
		#region service methods
		
		/// <summary>
		/// Returns a collection of all ServiceCatalogEntryImage entities using default EntityMaps.
		/// </summary>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryImageCollection"/></returns>
		public static ServiceCatalogEntryImageCollection Get(ServiceCatalogEntryImageLoadSpan loadSpan)
		{
			// The load span is validated before the provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Disposal runs after the returned collection is taken, and also when the provider
			// throws.
			using (ServiceCatalogEntryImageCollectionProvider provider = new ServiceCatalogEntryImageCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}
		
		/// <summary>
		/// Returns a filtered collection of ServiceCatalogEntryImage entities using 
		/// a given EntityQuery and using default EntityMaps.
		/// </summary>
		/// <param name="query">An EntityQuery specifying search criteria and maximum number of items to retrieve.</param>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryImageCollection"/></returns>
		public static ServiceCatalogEntryImageCollection Get(EntityQuery query, ServiceCatalogEntryImageLoadSpan loadSpan)
		{
			// A null query is rejected here, but GetCount accepts one.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ServiceCatalogEntryImageCollectionProvider provider = new ServiceCatalogEntryImageCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
			
		}
		#endregion service methods
		
		#region utility methods

		/// <summary>
		/// Returns the number of items in the collection using the default EntityMaps.
		/// </summary>
		/// <returns>Number of items.</returns>
		public static int GetCount()
		{
			// Passes a null query, which GetCount(EntityQuery) hands to the provider unchecked.
			return GetCount(null);
		}

		/// <summary>
		/// Returns the number of filtered items in the collection using a given 
		/// EntityQuery and the default EntityMaps.
		/// </summary>
		/// <param name="query">An EntityQuery used to filter the number of items.</param>
		/// <returns>Number of items.</returns>
		public static int GetCount(EntityQuery query)
		{
			using (ServiceCatalogEntryImageCollectionProvider provider = new ServiceCatalogEntryImageCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		#endregion utility methods
	}
}
