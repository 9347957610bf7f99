namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Runtime;
	using System.Web;
	using System.Web.Security;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Provides methods that operate on ServiceContractAuditHistory collections.
	/// </summary>
	public class ServiceContractAuditHistoryCollectionService : ServiceBase
	{
	
		#region constructor
		
		/// <summary>
		/// The constructor is private because the class only exposes static methods, so no
		/// instances are ever created.
		/// </summary>
		private ServiceContractAuditHistoryCollectionService() {}
		
		#endregion constructor
		
		#region service methods
		
		/// <summary>
		/// Returns a collection of all ServiceContractAuditHistory entities using default EntityMaps.
		/// </summary>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceContractAuditHistoryCollection"/></returns>
		public static ServiceContractAuditHistoryCollection Get(ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			// The load span is validated before the provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Disposal runs after the returned collection is taken, and also when the provider
			// throws.
			using (ServiceContractAuditHistoryCollectionProvider provider = new ServiceContractAuditHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}
		
		/// <summary>
		/// Returns a filtered collection of ServiceContractAuditHistory entities using 
		/// a given EntityQuery and using default EntityMaps.
		/// </summary>
		/// <param name="query">An EntityQuery specifying search criteria and maximum number of items to retrieve.</param>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceContractAuditHistoryCollection"/></returns>
		public static ServiceContractAuditHistoryCollection Get(EntityQuery query, ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			// A null query is rejected here, but GetCount accepts one.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ServiceContractAuditHistoryCollectionProvider provider = new ServiceContractAuditHistoryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
			
		}

		/// <summary>
		/// Returns the collection of ServiceContractAuditHistory entities for
		/// the specified entry ID using default EntityMaps.
		/// </summary>
		/// <param name="serviceContractSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <param name="entryID">EntryID.</param>
		/// <returns><see cref="ServiceContractAuditHistoryCollection"/></returns>
		public static ServiceContractAuditHistoryCollection Get(ServiceContractAuditHistoryLoadSpan serviceContractSpan, int entryID)
		{
			// Only the load span is validated. entryID goes to the provider without any range
			// check, so zero or negative values are passed on unchanged.
			ValidateLoadSpan(serviceContractSpan, "loadSpan");

			using (ServiceContractAuditHistoryCollectionProvider provider = new ServiceContractAuditHistoryCollectionProvider())
			{
				return provider.Get(serviceContractSpan, entryID);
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
			// The query may be null here because GetCount() passes null, and the provider receives
			// it unchecked.
			using (ServiceContractAuditHistoryCollectionProvider provider = new ServiceContractAuditHistoryCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		#endregion utility methods
	}
}
