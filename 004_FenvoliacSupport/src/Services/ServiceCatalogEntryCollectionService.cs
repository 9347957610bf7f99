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
	/// Provides methods that operate on ServiceCatalogEntry collections.
	/// </summary>
	public class ServiceCatalogEntryCollectionService : ServiceBase
	{
	
		#region constructor
		
		/// <summary>
		/// The constructor is private because the class only exposes static methods, so no
		/// instances are ever created.
		/// </summary>
		private ServiceCatalogEntryCollectionService() {}
		
		#endregion constructor
		
		#region service methods
		
		/// <summary>
		/// Returns a collection of all ServiceCatalogEntry entities using default EntityMaps.
		/// </summary>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryCollection"/></returns>
		public static ServiceCatalogEntryCollection Get(ServiceCatalogEntryLoadSpan loadSpan)
		{
			// The load span is validated before the provider is constructed, so an invalid
			// argument throws without a provider being opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The using block disposes the provider after the returned collection is taken, and
			// also when the provider throws.
			using (ServiceCatalogEntryCollectionProvider provider = new ServiceCatalogEntryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}
		
		/// <summary>
		/// Returns a filtered collection of ServiceCatalogEntry entities using 
		/// a given EntityQuery and using default EntityMaps.
		/// </summary>
		/// <param name="query">An EntityQuery specifying search criteria and maximum number of items to retrieve.</param>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryCollection"/></returns>
		public static ServiceCatalogEntryCollection Get(EntityQuery query, ServiceCatalogEntryLoadSpan loadSpan)
		{
			// Get rejects a null query here, although GetCount(EntityQuery) passes a null query
			// straight through.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (ServiceCatalogEntryCollectionProvider provider = new ServiceCatalogEntryCollectionProvider())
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
			// Passes a null query. GetCount(EntityQuery) has no null check, so the provider gets
			// the null as it stands.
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
			using (ServiceCatalogEntryCollectionProvider provider = new ServiceCatalogEntryCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
		#endregion utility methods
		
		#region get dependencies

		/// <summary>
		///		Retrieves a collection of ServiceCatalogEntry entities that the specified ServiceCatalogEntry
		///		entity depends upon.
		/// </summary>
		/// <param name="serviceCatalogEntry">An ServiceCatalogEntry entity.</param>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryCollection"/></returns>
		public static ServiceCatalogEntryCollection GetDependencies(ServiceCatalogEntry serviceCatalogEntry,
			ServiceCatalogEntryLoadSpan loadSpan)
		{
			// The load span is checked before the entity, so when both are invalid the error names
			// loadSpan.
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			using (ServiceCatalogEntryCollectionProvider provider = new ServiceCatalogEntryCollectionProvider())
			{
				return provider.GetDependencies(serviceCatalogEntry, loadSpan);
			}
		}
		#endregion get dependencies

		#region get dependents

		/// <summary>
		/// Retrieves a collection of ServiceCatalogEntry entities that are
		/// dependant upon the specified ServiceCatalogEntry entity.
		/// </summary>
		/// <param name="serviceCatalogEntry">An ServiceCatalogEntry entity.</param>
		/// <param name="loadSpan">A LoadSpan that specifies which associated entities to load.</param>
		/// <returns><see cref="ServiceCatalogEntryCollection"/></returns>
		public static ServiceCatalogEntryCollection GetDependents(ServiceCatalogEntry serviceCatalogEntry,
			ServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			using (ServiceCatalogEntryCollectionProvider provider = new ServiceCatalogEntryCollectionProvider())
			{
				return provider.GetDependents(serviceCatalogEntry, loadSpan);
			}
		}
		#endregion get dependents

		#region GetServiceCatalogEntriesForCatalogEntry

		/// <summary>
		///		Recursively populates the specified ServiceCatalogEntryCollection with
		///		the specified ServiceCatalogEntry and any ServiceCatalogEntry entities
		///		that may exist within it's Children collection.
		/// </summary>
		/// <remarks>
		///		This method flattens the ServiceCatalogEntry tree for the specified
		///		ServiceCatalogEntry entity and returns it in an ServiceCatalogEntryCollection.
		/// </remarks>
		/// <param name="entry">The ServiceCatalogEntry to recursively process.</param>
		/// <returns><see cref="ServiceCatalogEntryCollection"/></returns>
		public static ServiceCatalogEntryCollection GetServiceCatalogEntriesForEntry(ServiceCatalogEntry entry)
		{
			// A new collection is made on every call, so results never carry over from an earlier
			// call.
			ServiceCatalogEntryCollection results = new ServiceCatalogEntryCollection();

			GetServiceEntriesRecursive(results, entry);

			return results;
		}

		/// <summary>
		///		Recursively populates the specified ServiceCatalogEntryCollection with
		///		the specified ServiceCatalogEntry and any ServiceCatalogEntry entities
		///		that may exist within it's Children collection.
		/// </summary>
		/// <remarks>
		///		This method flattens the ServiceCatalogEntry tree for the specified
		///		ServiceCatalogEntry entity and adds all entites within it's Children
		///		collection to the specified ServiceCatalogEntryCollection.
		/// </remarks>
		/// <param name="entries">The ServiceCatalogEntryCollection to populate with entities.</param>
		/// <param name="entry">The ServiceCatalogEntry to recursively process.</param>
		public static void GetServiceEntriesRecursive(ServiceCatalogEntryCollection entries, ServiceCatalogEntry entry)
		{
			// set loadspan so the load methods work

			entry.LoadSpan.Name.Load = true;
			// These flags are set on the caller's entry itself and stay set after the call
			// returns. They are set before Children is enumerated below, and each child gets its
			// own flags when it is visited.
			entry.LoadSpan.Children.Name.Load = true;
			entry.LoadSpan.Parent.Load = true;
			entry.LoadSpan.IsRadioButton.Load = true;
			entry.LoadSpan.Dependencies.Load = true;
			entry.LoadSpan.GroupsWithAccess.Load = true;

			// Each entry is added before its children, so the list is in pre-order. For example, A
			// with children B and C, where B has child D, gives A, B, D, C.
			entries.Add(entry);

			// Entries are not checked for duplicates, so an entry reached twice is added twice.
			// The recursion depth equals the depth of the tree, and a null entry throws at the
			// first LoadSpan access.
			foreach (ServiceCatalogEntry childEntry in entry.Children)
			{
				GetServiceEntriesRecursive(entries, childEntry);
			}
		}
		#endregion GetServiceCatalogEntriesForCatalogEntry
	}
}
