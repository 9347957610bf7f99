/*
 * Reads service catalogs and builds two views of them filtered by a representative's access: the
 * landing-page list and a paged search result list. GetForLandingPage loads catalogs sorted by
 * Position, with their root services and group types, and keeps only the catalogs and entries the
 * rep's groups can access. GetServiceCatalogSearchItems runs two searches, one over catalog names
 * and one over parentless catalog entries. It keeps entries whose catalog and entry the rep can
 * both access, and adds a name-matched catalog only when an accessible entry came from it. It then
 * sorts by name and returns a slice of up to ten items.
 */
using System;
using System.Web;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ServiceCatalogCollectionService : ServiceBase
	{
		#region Constructor(s)
		
		private ServiceCatalogCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a ServiceCatalogCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static ServiceCatalogCollection Get(ServiceCatalogLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceCatalogCollectionProvider provider = new ServiceCatalogCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a ServiceCatalogCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static ServiceCatalogCollection Get(EntityQuery query, ServiceCatalogLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ServiceCatalogCollectionProvider provider = new ServiceCatalogCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets a ServiceCatalogCollection meant for the landing page.
		/// </summary>
		/// <returns></returns>
		public static ServiceCatalogCollection GetForLandingPage(SupportRepresentative rep)
		{
			ServiceCatalogCollection returnCatalogs = new ServiceCatalogCollection();
			// Marks for loading only the fields this method reads: catalog name and position, the
			// group types given to the access checks, and each root service's name and thumbnail.
			ServiceCatalogLoadSpan loadSpan = new ServiceCatalogLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Position.Load = true;
			loadSpan.GroupsWithAccess.GroupType.Load = true;
			loadSpan.RootServices.Name.Load = true;
			loadSpan.RootServices.ServiceCatalogEntryThumbnail.Load = true;
			loadSpan.RootServices.GroupsWithAccess.GroupType.Load = true;

			EntityQuery query = new EntityQuery();
			// The query sorts by Position, and the loop below only drops catalogs and never
			// reorders them, so the result keeps that order.
			query.SortExpression = "Position";

			ServiceCatalogCollection catalogs = Get(query, loadSpan);
			foreach (ServiceCatalog catalog in catalogs)
			{
				ServiceCatalogEntryCollection returnEntries = new ServiceCatalogEntryCollection();
				// If the rep cannot access the catalog, returnEntries stays empty and the catalog
				// is dropped below, whatever its entries allow.
				if (ServiceCatalogService.CanRepGroupsAccessServiceCatalog(catalog, rep.Groups))
				{
					foreach (ServiceCatalogEntry rootService in catalog.RootServices)
					{
						if (ServiceCatalogEntryService.CanRepGroupsAccessServiceCatalogEntry(rootService, rep.Groups))
						{
							returnEntries.Add(rootService);
						}
					}
				}
				// A catalog the rep can access is also dropped if all of its root services are
				// inaccessible. For example, a catalog with three root services, of which the rep
				// can reach one, is returned holding just that one.
				if (returnEntries.Count > 0)
				{
					// Replaces RootServices on the loaded catalog object itself, so callers see
					// only the filtered entries.
					catalog.RootServices = returnEntries;
					returnCatalogs.Add(catalog);
				}
			}

			return returnCatalogs;
		}

		public static List<ServiceCatalogSearchItem> GetServiceCatalogSearchItems(
			string searchText,
			int pageNumber,
			Fenvolia.cSupport.Entities.SupportRepresentative rep,
            Fenvolia.cSupport.Entities.Customer customer
			)
		{
			List<ServiceCatalogSearchItem> serviceCatalogSearchResultsList = new List<ServiceCatalogSearchItem>();
			EntityQuery query = new EntityQuery();

			query.SearchFilters.Add(
                new EntityQuery.SearchFilterCriteria(
                    false, 
                    "Name", 
                    global::Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Contains, 
                    searchText)
				);

            ServiceCatalogLoadSpan loadSpan = new ServiceCatalogLoadSpan();
            loadSpan.Name.Load = true;

            // Load Groups With Access
            loadSpan.GroupsWithAccess.GroupType.Load = true;

            ServiceCatalogCollection catalogResults = ServiceCatalogCollectionService.Get(query, loadSpan);

			// Builds a fresh query for entries. The group holds four Contains criteria on the
			// entry's name, its description, its configuration item name and its change template
			// category entry. The criterion added after the group limits results to entries whose
			// Parent.Identifier is null.
			query = new EntityQuery();
			EntityQuery.SearchFilterGroup filterGroup = new EntityQuery.SearchFilterGroup(true);
			filterGroup.SearchFilters.Add(
                new EntityQuery.SearchFilterCriteria(
                    false, 
                    "Name", 
                    EntityQuery.SearchFilterCondition.Contains, 
                    searchText)
				);
			filterGroup.SearchFilters.Add(
                new EntityQuery.SearchFilterCriteria(
                    false, 
                    "Description", 
                    EntityQuery.SearchFilterCondition.Contains, 
                    searchText)
				);
			filterGroup.SearchFilters.Add(
                new EntityQuery.SearchFilterCriteria(
                    false, 
                    "ConfigurationItem.Name", 
                    EntityQuery.SearchFilterCondition.Contains, 
                    searchText)
				);
			filterGroup.SearchFilters.Add(
                new EntityQuery.SearchFilterCriteria(
                    false, 
                    "ChangeTemplate.Category.Entry", 
                    global::Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Contains, 
                    searchText)
				);
			query.SearchFilters.Add(filterGroup);

			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(
				true,
                "Parent.Identifier",
                global::Fenvolia.cSupport.EntityQuery.SearchFilterCondition.IsDBNull,
                null));
				
			global::Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan serviceCatalogEntryLoadSpan = new global::Fenvolia.cSupport.Entities.LoadSpans.ServiceCatalogEntryLoadSpan();
			serviceCatalogEntryLoadSpan.Name.Load = true;
			serviceCatalogEntryLoadSpan.ServiceCatalog.Load = true;
			serviceCatalogEntryLoadSpan.ServiceCatalogEntryThumbnail.Load = true;

            // Load Groups With Access
            serviceCatalogEntryLoadSpan.GroupsWithAccess.GroupType.Load = true;

            // Also loads the group types of each entry's catalog, which reaches the catalog access
            // check in the loop below through entryResult.ServiceCatalog.
            serviceCatalogEntryLoadSpan.ServiceCatalog.GroupsWithAccess.GroupType.Load = true;

			ServiceCatalogEntryCollection serviceCatalogEntryCollection =
				Fenvolia.cSupport.Services.ServiceCatalogEntryCollectionService.Get(
					query,
					serviceCatalogEntryLoadSpan);

            ServiceCatalogCollection serviceCatalogsFromCatalogEntries = new ServiceCatalogCollection();

			foreach (ServiceCatalogEntry entryResult in serviceCatalogEntryCollection)
        	{
                // An entry is listed only when the rep's groups can access both its catalog and
                // the entry itself.
                if (ServiceCatalogService.CanRepGroupsAccessServiceCatalog(
                    entryResult.ServiceCatalog, 
                    rep.Groups) 
                    && ServiceCatalogEntryService.CanRepGroupsAccessServiceCatalogEntry(
                    entryResult, 
                    rep.Groups)
                    )
				{
                    // CustomerHasNoAccess stays false for a new customer. For an existing customer
                    // it is true when the customer's groups cannot access the entry. A null
                    // customer throws here.
                    serviceCatalogSearchResultsList.Add(new ServiceCatalogSearchItem() { Name = entryResult.Name, ServiceID = entryResult.ServiceCatalog.Identifier, ServiceRequestID = entryResult.Identifier, ThumbnailIdentifier = entryResult.ServiceCatalogEntryThumbnail.Identifier, CustomerHasNoAccess = ((!customer.IsNew) && (!ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(entryResult, customer.Groups)))});
                    // Stores a shell built from the catalog identifier, used only for the Contains
                    // test in the next loop.
                    if (!serviceCatalogsFromCatalogEntries.Contains(entryResult.ServiceCatalog))
                    {
                        serviceCatalogsFromCatalogEntries.Add(new ServiceCatalog(entryResult.ServiceCatalog.Identifier));
                    }
                }
			}

            foreach (ServiceCatalog catalogResult in catalogResults)
            {
                // A catalog that matched by name is listed only if this set contains it, which
                // requires an accessible entry from that catalog to have matched as well; a name
                // match alone is not enough.
                if (serviceCatalogsFromCatalogEntries.Contains(catalogResult))
                {
                    serviceCatalogSearchResultsList.Add(new ServiceCatalogSearchItem() { Name = catalogResult.Name, ServiceID = catalogResult.Identifier, CustomerHasNoAccess = ((!customer.IsNew) && (!ServiceCatalogService.CanCustomerGroupsAccessServiceCatalog(catalogResult, customer.Groups)))});
                }
            }

			//The following lines must happen after the above foreach
			int totalCount = serviceCatalogSearchResultsList.Count;
			// pageNumber is passed to Skip, so it counts items skipped, not pages. A value of 0
			// returns items 1 to 10 of the sorted list, and a value of 10 returns items 11 to 20.
			serviceCatalogSearchResultsList = serviceCatalogSearchResultsList.OrderBy(
				delegate(ServiceCatalogSearchItem si)
				{
					return si.Name;
				}
				).Skip(pageNumber).Take(10).ToList();
			// The total from before paging is written only on the first returned item, so an empty
			// slice carries no total.
			if (serviceCatalogSearchResultsList.Count > 0)
			{
				serviceCatalogSearchResultsList[0].TotalCount = totalCount;
			}

			return serviceCatalogSearchResultsList;
		}

		/// <summary>
		/// Gets the total count from the datasource without a filter.
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			return GetCount(null);
		}

		/// <summary>
		/// Gets the total count from the datasource for the provided query.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			// A null query, as passed by GetCount(), reaches the provider unchecked.
			using (ServiceCatalogCollectionProvider provider = new ServiceCatalogCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
	}
}
