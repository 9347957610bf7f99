/*
 * Serves service-catalog data and orders over SOAP: each read method builds a load span that picks
 * which properties and related objects the cSupport services fill, fetches entities, drops
 * anything the user's groups may not access, and casts the result to web-service entity types.
 * OrderServices walks a submitted tree of built entries through EvaluateAndSaveService, which
 * recurses depth-first, creates a change or purchase from a template for each real node, saves the
 * built entry, links children to parents and writes notifications, associations and audit history,
 * with each node in its own transaction. The query methods merge changes and purchases for an
 * end-user desktop, sort and page them in memory. The custom field methods turn proxy DataSet rows
 * into CustomField objects and write submitted values back, and ServiceCatalogCustomField carries
 * those values into OrderServices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Linq;

using Fenvolia.Collections;
using Fenvolia.Data.Access;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.Web;

namespace Fenvolia.WebServices
{
	/// <summary>
	/// Web Service for accessing service catalogs.
	/// </summary>
	[WebService(Namespace = "http://webservices.example", Description = "Web Service for accessing service catalogs.")]
	public class ServiceCatalogService : WebService
	{
		#region Methods

		/// <summary>
		/// Returns one catalog with only Name and Position loaded; any other property of the
		/// returned object is left as the unloaded entity had it.
		/// </summary>
		[WebMethod(Description = "Retrieves a service catalog entry.")]
		public cSupport.WebServices.Entities.ServiceCatalog GetServiceCatalog(int serviceCatalogId)
		{
			// A load span marks which properties and related objects Get fills in; properties not
			// marked here are not requested.
			ServiceCatalogLoadSpan loadSpan = new ServiceCatalogLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Position.Load = true;

			// The cast converts the business entity into the web-service type that is serialized
			// back to the caller.
			cSupport.Entities.ServiceCatalog entity = Fenvolia.cSupport.Services.ServiceCatalogService.Get(serviceCatalogId, loadSpan);
			return (cSupport.WebServices.Entities.ServiceCatalog)entity;
		}

		/// <summary>
		/// Loads the image record for the given id with only ImageData requested and sends back a
		/// new web object carrying just those bytes.
		/// </summary>
		[WebMethod(Description = "Retrieves a service catalog entry.")]
		public cSupport.WebServices.Entities.ServiceCatalogEntryImage GetServiceCatalogEntryImageOnly(int entryId)
		{
			ServiceCatalogEntryImageLoadSpan loadSpan = new ServiceCatalogEntryImageLoadSpan();
			loadSpan.ImageData.Load = true;

			cSupport.Entities.ServiceCatalogEntryImage entity = Fenvolia.cSupport.Services.ServiceCatalogEntryImageService.Get(entryId, loadSpan);
			// A new object is built rather than casting the entity, so ImageData is the only value
			// set on what is returned.
			cSupport.WebServices.Entities.ServiceCatalogEntryImage webService = new Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntryImage();
			webService.ImageData = entity.ImageData;

			return webService;
		}

		/// <summary>
		/// Returns one entry with its display fields, access groups, change and purchase templates,
		/// products, configuration item, image and dependency data, plus the same data for its
		/// direct children.
		/// </summary>
		[WebMethod(Description = "Retrieves a service catalog entry.")]
		public cSupport.WebServices.Entities.ServiceCatalogEntry GetServiceCatalogEntry(int entryId)
		{
			ServiceCatalogEntryLoadSpan loadSpan = new ServiceCatalogEntryLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Link.Load = true;
			loadSpan.Position.Load = true;
			loadSpan.IsRadioButton.Load = true;
			loadSpan.Required.Load = true;
			loadSpan.Description.Load = true;
			loadSpan.AssociatedCost.Load = true;
			loadSpan.HeaderTitle.Load = true;
			loadSpan.Header.Load = true;
			loadSpan.FooterTitle.Load = true;
			loadSpan.Footer.Load = true;
			// Group types of the entry's access groups are loaded with it, matching what the
			// access checks in the other methods read.
			loadSpan.GroupsWithAccess.GroupType.Load = true;

			// Children.Load must be set for the child entries to be fetched at all; the Children.*
			// settings further down then choose what each child carries. This span covers only one
			// level of children.
			loadSpan.Children.Load = true;
			loadSpan.Children.GroupsWithAccess.GroupType.Load = true;
			loadSpan.ChangeTemplate.Category.Load = true;
			// LoadAllProperties covers the template products themselves; the lines after it add
			// the nested vendor product, product, asset type, party names and date intervals.
			loadSpan.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.ConfigurationItem.Name.Load = true;
			loadSpan.ConfigurationItem.Description.Load = true;
			// The full image is loaded here, while the landing page loads only the thumbnail.
			loadSpan.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.DependencyStrings.Load = true;
			loadSpan.DependentIds.Load = true;

			loadSpan.Children.ChangeTemplate.Category.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.Children.ConfigurationItem.Name.Load = true;
			loadSpan.Children.ConfigurationItem.Description.Load = true;
			loadSpan.Children.Description.Load = true;
			loadSpan.Children.AssociatedCost.Load = true;
			loadSpan.Children.Header.Load = true;
			loadSpan.Children.Footer.Load = true;
			loadSpan.Children.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.Children.DependencyStrings.Load = true;
			loadSpan.Children.DependentIds.Load = true;
			loadSpan.Children.Position.Load = true;

			// Any exception from Get is not caught here, so it reaches the caller as a SOAP fault.
			Fenvolia.cSupport.Entities.ServiceCatalogEntry entity = Fenvolia.cSupport.Services.ServiceCatalogEntryService.Get(entryId, loadSpan);
			return (cSupport.WebServices.Entities.ServiceCatalogEntry)entity;
		}

		/// <summary>
		/// Lightweight variant of GetServiceCatalogEntry that loads only Description and returns it
		/// as a plain string.
		/// </summary>
		[WebMethod(Description = "Retrieves a service catalog entry.")]
		public string GetServiceCatalogEntryDescription(int entryId)
		{
			ServiceCatalogEntryLoadSpan loadSpan = new ServiceCatalogEntryLoadSpan();
			loadSpan.Description.Load = true;
			Fenvolia.cSupport.Entities.ServiceCatalogEntry entity = Fenvolia.cSupport.Services.ServiceCatalogEntryService.Get(entryId, loadSpan);
			return entity.Description;
		}

		/// <summary>
		/// Returns the catalogs the user may see, each holding only the root entries the user's
		/// groups may access; catalogs left with no visible root entry are dropped.
		/// </summary>
		[WebMethod(Description = "Retrieves a collection of service catalog entries.")]
		public cSupport.WebServices.Entities.Collections.ServiceCatalogCollection GetServiceCatalogsForLandingPage(int userId)
		{
			cSupport.WebServices.Entities.Collections.ServiceCatalogCollection collection = new cSupport.WebServices.Entities.Collections.ServiceCatalogCollection();

			// Get the customer for Access control checking
			CustomerLoadSpan custloadSpan = new CustomerLoadSpan(true);
			// The customer's groups are loaded with name and type because every access check below
			// compares them with the catalog's or entry's GroupsWithAccess.
			custloadSpan.Groups.Load = true;
			custloadSpan.Groups.Name.Load = true;
			custloadSpan.Groups.GroupType.Load = true;

			// customerEntity.Groups is read once per catalog and once per entry in the loop below.
			Fenvolia.cSupport.Entities.Customer customerEntity = new Fenvolia.cSupport.Entities.Customer(userId, custloadSpan);

			// One span describes both the catalog and its RootServices collection, so a single
			// collection Get returns catalogs with their entries already filled.
			ServiceCatalogLoadSpan rootloadSpan = new ServiceCatalogLoadSpan();
			rootloadSpan.Name.Load = true;
			rootloadSpan.Position.Load = true;
			rootloadSpan.GroupsWithAccess.GroupType.Load = true;

			rootloadSpan.RootServices.Name.Load = true;
			rootloadSpan.RootServices.Position.Load = true;
			rootloadSpan.RootServices.Link.Load = true;
			rootloadSpan.RootServices.IsRadioButton.Load = true;
			rootloadSpan.RootServices.Required.Load = true;
			rootloadSpan.RootServices.Description.Load = true;
			rootloadSpan.RootServices.AssociatedCost.Load = true;
			rootloadSpan.RootServices.HeaderTitle.Load = true;
			rootloadSpan.RootServices.Header.Load = true;
			rootloadSpan.RootServices.FooterTitle.Load = true;
			rootloadSpan.RootServices.Footer.Load = true;
			rootloadSpan.RootServices.GroupsWithAccess.GroupType.Load = true;
			// Only the thumbnail image is loaded for each root entry, keeping the landing page
			// payload smaller than the full image load used elsewhere.
			rootloadSpan.RootServices.ServiceCatalogEntryThumbnail.ImageData.Load = true;
			rootloadSpan.RootServices.DependencyStrings.Load = true;
			rootloadSpan.RootServices.DependentIds.Load = true;
			rootloadSpan.RootServices.ChangeTemplate.Load = true;
			rootloadSpan.RootServices.ChangeTemplate.Category.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			rootloadSpan.RootServices.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			rootloadSpan.RootServices.Link.Load = true;

			// The query has a sort but no filter, so every catalog is fetched, ordered by
			// Position; that order is kept in the result because catalogs are added in loop order.
			EntityQuery queryTopCatalog = new EntityQuery();
			queryTopCatalog.SortExpression = "Position";
			cSupport.Entities.Collections.ServiceCatalogCollection entityCollection = Fenvolia.cSupport.Services.ServiceCatalogCollectionService.Get(queryTopCatalog, rootloadSpan);
			Fenvolia.cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection webCollection;
			Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry tmpEntry;
			foreach(Fenvolia.cSupport.Entities.ServiceCatalog child in entityCollection)
			{
				// A fresh collection per catalog, so a catalog that fails the access check ends
				// the iteration with an empty collection and is skipped below.
				webCollection = new cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection();

				// The catalog-level check comes first; when it fails none of its entries are
				// examined at all.
				if(cSupport.Services.ServiceCatalogService.CanCustomerGroupsAccessServiceCatalog(child, customerEntity.Groups))
				{
					foreach(Fenvolia.cSupport.Entities.ServiceCatalogEntry entry in child.RootServices)
					{
						// Each root entry is checked separately, so an accessible catalog can
						// still hide some of its entries.
						if(cSupport.Services.ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(entry, customerEntity.Groups))
						{
							tmpEntry = (Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry)entry;
							webCollection.Add(tmpEntry);
						}
					}
				}

				// Catalogs with no accessible root entry are left out even if the catalog itself
				// is accessible. Example: catalog A has e1 (allowed) and e2 (denied) and is
				// returned with RootServices holding only e1; catalog B is allowed but all its
				// entries are denied, so it is not returned.
				if(webCollection.Count > 0)
				{
					Fenvolia.cSupport.WebServices.Entities.ServiceCatalog tmpCat = (Fenvolia.cSupport.WebServices.Entities.ServiceCatalog)child;
					// RootServices is overwritten with the filtered list, so only entries that
					// passed the check reach the caller.
					tmpCat.RootServices = webCollection;
					collection.Add(tmpCat);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the top-level entries of one catalog that the user's groups may access, ordered
		/// by Position; unless onlyGetRoot is true each one also gets its accessible descendants
		/// through FillChildren.
		/// </summary>
		[WebMethod(Description = "Retrieves a collection of service catalog entries.")]
		public cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection GetServiceCatalogEntrysForCatalog(int catalogID, int userId, bool onlyGetRoot)
		{
			// Get the customer for Access control checking
			CustomerLoadSpan custloadSpan = new CustomerLoadSpan(true);
			// Groups and their types are loaded for the access checks in the loop and in
			// FillChildren.
			custloadSpan.Groups.Load = true;
			custloadSpan.Groups.GroupType.Load = true;

			Fenvolia.cSupport.Entities.Customer customerEntity = new Fenvolia.cSupport.Entities.Customer(userId, custloadSpan);

			try
			{
				// The catalog is fetched only to confirm that it exists; the result is discarded,
				// and EntryNotFoundException turns an unknown id into an empty collection instead
				// of a fault.
				Fenvolia.cSupport.Services.ServiceCatalogService.Get(catalogID, new ServiceCatalogLoadSpan(true));
			}
			catch(Exceptions.EntryNotFoundException)
			{
				// Invalid catalog id, return empty collection.
				return new cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection();
			}

			// Same entry span as GetServiceCatalogEntry, covering each root entry and one level of
			// its children.
			ServiceCatalogEntryLoadSpan loadSpan = new ServiceCatalogEntryLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Link.Load = true;
			loadSpan.Position.Load = true;
			loadSpan.IsRadioButton.Load = true;
			loadSpan.Required.Load = true;
			loadSpan.Description.Load = true;
			loadSpan.AssociatedCost.Load = true;
			loadSpan.HeaderTitle.Load = true;
			loadSpan.Header.Load = true;
			loadSpan.FooterTitle.Load = true;
			loadSpan.Footer.Load = true;
			loadSpan.GroupsWithAccess.GroupType.Load = true;

			loadSpan.Children.Load = true;
			loadSpan.Children.GroupsWithAccess.GroupType.Load = true;
			loadSpan.ChangeTemplate.Category.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.ConfigurationItem.Name.Load = true;
			loadSpan.ConfigurationItem.Description.Load = true;
			loadSpan.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.DependencyStrings.Load = true;
			loadSpan.DependentIds.Load = true;

			loadSpan.Children.ChangeTemplate.Category.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.Children.ConfigurationItem.Name.Load = true;
			loadSpan.Children.ConfigurationItem.Description.Load = true;
			loadSpan.Children.Description.Load = true;
			loadSpan.Children.AssociatedCost.Load = true;
			loadSpan.Children.Header.Load = true;
			loadSpan.Children.Footer.Load = true;
			loadSpan.Children.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.Children.DependencyStrings.Load = true;
			loadSpan.Children.DependentIds.Load = true;
			loadSpan.Children.Position.Load = true;

			EntityQuery queryRootCatalog = new EntityQuery();
			// An IsDBNull condition on Parent.Identifier selects entries with no parent, that is,
			// the top level of the tree; the next filter limits them to the requested catalog.
			queryRootCatalog.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));
			queryRootCatalog.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ServiceCatalog.Identifier", EntityQuery.SearchFilterCondition.Is, catalogID));
			queryRootCatalog.SortExpression = "Position";

			Fenvolia.cSupport.Entities.Collections.ServiceCatalogEntryCollection col = Fenvolia.cSupport.Services.ServiceCatalogEntryCollectionService.Get(queryRootCatalog, loadSpan);

			// tmpEntry is reassigned for every accepted item, so each added element is its own
			// cast result.
			Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry tmpEntry = null;
			Fenvolia.cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection returnCol = new cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection();
			foreach(Fenvolia.cSupport.Entities.ServiceCatalogEntry item in col)
			{
				// A denied root entry is skipped together with its whole subtree, since
				// FillChildren only runs for entries that pass.
				if(cSupport.Services.ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(item, customerEntity.Groups))
				{
					tmpEntry = (Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry)item;
					// When onlyGetRoot is true FillChildren is not called, so no group filtering
					// is applied to children in this method.
					if (!onlyGetRoot)
					{
						FillChildren(tmpEntry, item, customerEntity.Groups);
					}
					returnCol.Add(tmpEntry);
				}
			}

			return returnCol;
		}

		/// <summary>
		/// Loads a single entry by id and, if the user's groups may access it, returns a
		/// one-element collection holding it and its accessible descendants; the code does not
		/// check that the entry has no parent.
		/// </summary>
		[WebMethod(Description = "Retrieves a collection of service catalog entries.")]
		public cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection GetRootServiceCatalogEntryHierarchy(int entryID, int userId)
		{
			// Get the customer for Access control checking
			CustomerLoadSpan custloadSpan = new CustomerLoadSpan(true);
			custloadSpan.Groups.Load = true;
			custloadSpan.Groups.GroupType.Load = true;

			Fenvolia.cSupport.Entities.Customer customerEntity = new Fenvolia.cSupport.Entities.Customer(userId, custloadSpan);

			ServiceCatalogEntryLoadSpan loadSpan = new ServiceCatalogEntryLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Link.Load = true;
			loadSpan.Position.Load = true;
			loadSpan.IsRadioButton.Load = true;
			loadSpan.Required.Load = true;
			loadSpan.Description.Load = true;
			loadSpan.AssociatedCost.Load = true;
			loadSpan.HeaderTitle.Load = true;
			loadSpan.Header.Load = true;
			loadSpan.FooterTitle.Load = true;
			loadSpan.Footer.Load = true;
			loadSpan.GroupsWithAccess.GroupType.Load = true;

			loadSpan.Children.Load = true;
			loadSpan.Children.GroupsWithAccess.GroupType.Load = true;
			loadSpan.ChangeTemplate.Category.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.ConfigurationItem.Name.Load = true;
			loadSpan.ConfigurationItem.Description.Load = true;
			loadSpan.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.DependencyStrings.Load = true;
			loadSpan.DependentIds.Load = true;

			loadSpan.Children.ChangeTemplate.Category.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.LoadAllProperties();
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Rate.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.Children.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
			loadSpan.Children.ConfigurationItem.Name.Load = true;
			loadSpan.Children.ConfigurationItem.Description.Load = true;
			loadSpan.Children.Description.Load = true;
			loadSpan.Children.AssociatedCost.Load = true;
			loadSpan.Children.Header.Load = true;
			loadSpan.Children.Footer.Load = true;
			loadSpan.Children.ServiceCatalogEntryImage.ImageData.Load = true;
			loadSpan.Children.DependencyStrings.Load = true;
			loadSpan.Children.DependentIds.Load = true;
			loadSpan.Children.Position.Load = true;

			// Get is not wrapped in a try block, so an exception for this id reaches the caller as
			// a fault.
			Fenvolia.cSupport.Entities.ServiceCatalogEntry entity = Fenvolia.cSupport.Services.ServiceCatalogEntryService.Get(entryID, loadSpan);

			Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry tmpEntry = null;
			Fenvolia.cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection returnCol = new cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection();
			// An entry the groups may not access yields an empty collection rather than an error.
			if(cSupport.Services.ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(entity, customerEntity.Groups))
			{
				tmpEntry = (Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry)entity;
				// FillChildren runs for this entry without an onlyGetRoot switch, so the whole
				// accessible subtree is always returned.
				FillChildren(tmpEntry, entity, customerEntity.Groups);
				returnCol.Add(tmpEntry);
			}

			return returnCol;
		}

		/// <summary>
		/// Recursively copies the accessible children of an entity into the web entry's Children,
		/// depth-first and in the entity's order; a denied child is skipped along with everything
		/// below it. Example: root R has children A (allowed) and B (denied), and A has child A1
		/// (allowed); the result is R.Children holding A and A.Children holding A1, with B's
		/// subtree absent.
		/// </summary>
		private static void FillChildren(cSupport.WebServices.Entities.ServiceCatalogEntry webServiceServiceCatalogEntry,
			cSupport.Entities.ServiceCatalogEntry serviceCatalogEntryEntity, cSupport.Entities.Collections.GroupCollection groups)
		{
			cSupport.WebServices.Entities.ServiceCatalogEntry tmpEntry;
			foreach(Fenvolia.cSupport.Entities.ServiceCatalogEntry entity in serviceCatalogEntryEntity.Children)
			{
				// The group type flag is set on the child's own span before the access check that
				// reads the child's GroupsWithAccess.
				entity.LoadSpan.GroupsWithAccess.GroupType.Load = true;
				if(cSupport.Services.ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(entity, groups))
				{
					// Children is created only once a child passes the check, so an entry with no
					// accessible child gets no new collection here.
					if(webServiceServiceCatalogEntry.Children == null)
					{
						webServiceServiceCatalogEntry.Children = new cSupport.WebServices.Entities.Collections.ServiceCatalogEntryCollection();
					}

					// The child's own span is widened before the cast and before its Children are
					// read; the spans built by the callers cover only one level of children, so
					// deeper levels depend on these flags, including Children.Load, being set on
					// each entity as the recursion reaches it.
					entity.LoadSpan.Name.Load = true;
					entity.LoadSpan.Link.Load = true;
					entity.LoadSpan.Position.Load = true;
					entity.LoadSpan.IsRadioButton.Load = true;
					entity.LoadSpan.Required.Load = true;
					entity.LoadSpan.Description.Load = true;
					entity.LoadSpan.AssociatedCost.Load = true;
					entity.LoadSpan.HeaderTitle.Load = true;
					entity.LoadSpan.Header.Load = true;
					entity.LoadSpan.FooterTitle.Load = true;
					entity.LoadSpan.Footer.Load = true;
					entity.LoadSpan.Children.Load = true;
					entity.LoadSpan.ChangeTemplate.Category.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.LoadAllProperties();
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.Rate.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.Quantity.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AssetType.Type.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Name.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Customer.DisplayName.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Company.DisplayName.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.DeliveryDateInterval.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.ExpectedDateInterval.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
					entity.LoadSpan.PurchaseTemplate.TemplateProducts.VendorProduct.Product.Description.Load = true;
					entity.LoadSpan.ConfigurationItem.Name.Load = true;
					entity.LoadSpan.ConfigurationItem.Description.Load = true;
					entity.LoadSpan.ServiceCatalogEntryImage.ImageData.Load = true;
					entity.LoadSpan.DependencyStrings.Load = true;
					entity.LoadSpan.DependentIds.Load = true;

					// The cast happens after the span is widened, so the conversion reads the
					// properties just marked.
					tmpEntry = (Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry)entity;

					webServiceServiceCatalogEntry.Children.Add(tmpEntry);

					// Recursion runs only when the child has children, and passes the new web
					// child as the parent to fill; the same groups are used at every depth.
					if(entity.Children != null && entity.Children.Count > 0)
					{
						FillChildren(tmpEntry, entity, groups);
					}
				}
			}
		}

		#region Order Services

		/// <summary>
		/// Accepts a recursive service catalog entry hierarchy, builds it, and saves it.
		/// </summary>
		[WebMethod(Description = "Take rad tree nodes representing service catalog entries and convert them to the ordered changes and purchases.")]
		public List<cSupport.Entities.ServiceCatalog.OrderResult> OrderServices(cSupport.WebServices.Entities.Collections.BuiltServiceCatalogEntryCollection entries, int userId, string eudUrl, List<ServiceCatalogCustomField> serviceCatalogCustomFields)
		{
			// used to stagger the creation dates of records that will be written to the database.
			int counter = 0;
			// Processes each top-level entry of a submitted order and returns one result per
			// change or purchase node, collected across the whole tree. counter is an int passed
			// by value and never changed here, so every top-level entry starts its timestamp
			// offsets at zero.
			List<cSupport.Entities.ServiceCatalog.OrderResult> returnResults = new List<cSupport.Entities.ServiceCatalog.OrderResult>();

			// Each top-level entry's own Name becomes rootName for its whole subtree and appears
			// in that subtree's audit history text. Results land in post-order: a node's children
			// add theirs before the node adds its own.
			foreach(cSupport.WebServices.Entities.BuiltServiceCatalogEntry entry in entries)
			{
				EvaluateAndSaveService(entry, userId, eudUrl, counter, returnResults, serviceCatalogCustomFields, entry.Name);
			}

			return returnResults;
		}

		/// <summary>
		/// Saves one node of the order tree and returns a helper whose BuiltEntry is the record
		/// built for the node and whose WorkItem is the saved change or purchase, set only for real
		/// services. The branch is chosen by IsChange, then IsPurchase, then placeholder or link;
		/// an entry matching none of these is neither saved nor recursed into. Children are handled
		/// before the node, each in its own transaction, so by the time a node's transaction begins
		/// its children's transactions have already been committed.
		/// </summary>
		private cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper EvaluateAndSaveService(Fenvolia.cSupport.WebServices.Entities.BuiltServiceCatalogEntry entry, int userId, string eudUrl,
			int counter, List<cSupport.Entities.ServiceCatalog.OrderResult> orderResults, List<ServiceCatalogCustomField> serviceCatalogCustomFields, string rootName)
		{
			// The converted business entry is used only to obtain ServiceCatalogEntryDependencies.
			cSupport.Entities.BuiltServiceCatalogEntry copyOfEntry = (cSupport.Entities.BuiltServiceCatalogEntry)entry;
			Fenvolia.cSupport.Entities.IWorkItem workItem = null;
			cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper helper = new cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper();

			// A new BuiltEntry is filled from the request; the catalog is referenced by identifier
			// only.
			helper.BuiltEntry = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry();
			helper.BuiltEntry.Name = entry.Name;
			helper.BuiltEntry.ServiceCatalog = new Fenvolia.cSupport.Entities.ServiceCatalog(entry.ServiceCatalog.Identifier);
			helper.BuiltEntry.AssociatedCost = entry.AssociatedCost;
			helper.BuiltEntry.IsPlaceHolder = entry.IsPlaceHolder;
			helper.BuiltEntry.Link = entry.Link;
			helper.BuiltEntry.ServiceCatalogEntryId = entry.ServiceCatalogEntryIdentifier;
			helper.BuiltEntry.ServiceCatalogEntryDependencies = copyOfEntry.ServiceCatalogEntryDependencies;
			cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection tempChildren = new cSupport.Entities.Collections.BuiltServiceCatalogEntryCollection();
			// A node with no ServiceCatalogEntryDependencies counts as a real service. Example:
			// zero dependencies creates and saves a change or purchase; two dependencies still
			// saves a BuiltEntry record and adds an order result with an empty number, but nothing
			// is saved as a work item.
			bool isRealService = helper.BuiltEntry.ServiceCatalogEntryDependencies.Count == 0;

			if(entry.IsChange == true)
			{
				// Create change from template.
				helper.BuiltEntry.ChangeTemplate = new Fenvolia.cSupport.Entities.ChangeTemplate(entry.TemplateIdentifier);
				// Builds the change from its template for customer userId with a created date of
				// the current time plus counter times 10 ms; counter is incremented after use, so
				// with counter 2 this change gets +20 ms and its children receive 3. The change is
				// built even when the node is not a real service, but it is saved only in that
				// case.
				workItem = cSupport.Services.ChangeService.GetChangeFromTemplate(entry.TemplateIdentifier, new Fenvolia.cSupport.Entities.Customer(userId),
					DateTime.Now.AddMilliseconds(counter++ * 10), cSupport.Entities.IncidentSource.EndUserDesktop);

				cSupport.Entities.Collections.PurchaseCollection purchaseWorkItems = new Fenvolia.cSupport.Entities.Collections.PurchaseCollection();
				cSupport.Entities.Collections.ChangeCollection changeWorkItems = new Fenvolia.cSupport.Entities.Collections.ChangeCollection();

				// Children are processed and saved before this node; their work items are sorted
				// by type so they can be linked to this change once it has been saved.
				foreach(cSupport.WebServices.Entities.BuiltServiceCatalogEntry child in entry.Children)
				{
					Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(child, userId, eudUrl, counter, orderResults, serviceCatalogCustomFields, rootName);
					if(childHelper.WorkItem is cSupport.Entities.Purchase)
					{
						purchaseWorkItems.Add(childHelper.WorkItem as cSupport.Entities.Purchase);
					}
					else if(childHelper.WorkItem is cSupport.Entities.Change)
					{
						changeWorkItems.Add(childHelper.WorkItem as cSupport.Entities.Change);
					}

					// Every child's BuiltEntry is kept, placeholders included, so all of them get
					// this node as Parent further down.
					tempChildren.Add(childHelper.BuiltEntry);
				}

				// Children is assigned before the dependency loop below, which looks entries up in
				// this node's hierarchy.
				helper.BuiltEntry.Children = tempChildren;

				// Each dependency is resolved to the built entry already saved for it in this
				// hierarchy, and only that entry's identifier is recorded in Dependencies.
				foreach(cSupport.Entities.ServiceCatalogEntry dentry in helper.BuiltEntry.ServiceCatalogEntryDependencies)
				{
					cSupport.Entities.BuiltServiceCatalogEntry builtDependentEntry =
						helper.BuiltEntry.GetEntryFromHierarchyByServiceCatalogEntry(dentry);

					helper.BuiltEntry.Dependencies.Add(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(builtDependentEntry.Identifier));
				}

				// A configuration item is attached only when it has a positive identifier; for a
				// change it is added both to the change's associated items and to the built entry.
				if(entry.ConfigurationItem != null && entry.ConfigurationItem.Identifier > 0)
				{
					cSupport.Entities.ConfigurationItem configurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
					configurationItem.LoadSpan.Name.Load = true;
					(workItem as cSupport.Entities.Change).AssociatedConfigurationItems.Add(configurationItem);
					helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
				}

				try
				{
					// Everything from saving the change to writing the association history runs in
					// this single transaction.
					TransactionManager.BeginTransaction();

					// AssociatedCost is copied from the request onto the change, through
					// ChangeBase, just before the change is saved.
					if (isRealService)
					{
						((Fenvolia.cSupport.Entities.Generated.ChangeBase)workItem).AssociatedCost = entry.AssociatedCost;
						cSupport.Services.ChangeService.Save(workItem as Fenvolia.cSupport.Entities.Change);
					}

					// A result is added for every change node, labelled "Change", with the change
					// number only when the change was saved.
					orderResults.Add(new cSupport.Entities.ServiceCatalog.OrderResult(entry.Name, "Change", isRealService ? ((cSupport.Entities.Change)workItem).Number : string.Empty));

					if (isRealService)
					{
						// WorkItem stays null for a non-real node, so the parent's type checks
						// skip it and no association is made to an unsaved change.
						helper.WorkItem = workItem;
						helper.BuiltEntry.Change = new Fenvolia.cSupport.Entities.Change(workItem.Identifier);
					}

					// The built entry is saved after its Change link is set; the save also gives
					// it the Identifier used below for the children's Parent link and by the
					// parent node's dependency lookup.
					cSupport.Services.BuiltServiceCatalogEntryService.Save(helper.BuiltEntry);

					string auditHistoryCustomFieldLabel = string.Empty;
					if (isRealService)
					{
						// Find returns the first custom field set whose EntryIdentifier matches
						// this entry, or null; the list itself must not be null when the node is a
						// real service.
						ServiceCatalogCustomField ctf = serviceCatalogCustomFields.Find(sccf => sccf.EntryIdentifier == entry.ServiceCatalogEntryIdentifier);
						if (ctf != null)
						{
							// The returned text lists the fields that differ from their defaults
							// and becomes an extra audit entry further down.
							auditHistoryCustomFieldLabel = SaveCustomFieldsForWorkItem(ctf.CustomFields, workItem.Number, workItem.Identifier, CustomCollectionType.CHANGES);
						}

						// If the new change was created using a change workflow template, start the workflow for the newly generated change.
						if(((cSupport.Entities.Change)workItem).Template.IsWorkflowTemplate)
						{
							// For a workflow template, the definition's hierarchy is taken, its
							// first item is pointed at the new change, and the hierarchy is
							// serialized into a new workflow record. The workflow is saved before
							// GenerateChangesForWorkflow and UpdateCurrentWorkflowIdentifier,
							// which both receive it.
							cSupport.Entities.ChangeWorkflow workflow = new Fenvolia.cSupport.Entities.ChangeWorkflow();
							cSupport.Entities.ChangeWorkflowHierarchy chwh = new Fenvolia.cSupport.Entities.ChangeWorkflowHierarchy();
							cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan defLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkflowDefinitionLoadSpan(true);
							cSupport.Entities.ChangeWorkflowDefinition definition = cSupport.Services.ChangeWorkflowDefinitionService.GetByTemplateId(((cSupport.Entities.Change)workItem).Template.Identifier, defLoadSpan);
							//Now trying to create the workflow_number from the added change
							chwh = definition.WorkflowHierarchy;
							// The definition's hierarchy must contain at least one item; otherwise
							// this indexing throws and the transaction is rolled back.
							chwh.Items[0].ChangeId = ((cSupport.Entities.Change)workItem).Identifier;
							workflow.Workflow = chwh.Serialize();
							cSupport.Services.ChangeWorkflowService.Save(workflow);
							cSupport.Services.ChangeService.GenerateChangesForWorkflow(workflow, new cSupport.Entities.SupportRepresentative(), ((cSupport.Entities.Change)workItem).Identifier);
							cSupport.Services.ChangeService.UpdateCurrentWorkflowIdentifier(workItem as cSupport.Entities.Change, workflow);
						}
					}

					// Children were saved before this node existed, so each is saved again here as
					// a new object carrying only its Identifier and a Parent that points to this
					// node's saved entry.
					foreach(cSupport.Entities.BuiltServiceCatalogEntry childEntry in tempChildren)
					{
						cSupport.Entities.BuiltServiceCatalogEntry child = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(childEntry.Identifier);
						child.Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier);
						cSupport.Services.BuiltServiceCatalogEntryService.Save(child);
					}

					// Only build notifications and associated stuff for real services.
					if (isRealService)
					{
						// The creation notification takes its date, assignee and number from the
						// saved change.
						cSupport.Entities.ChangeNotification notification = new Fenvolia.cSupport.Entities.ChangeNotification();
						notification.ChangeEvent = cSupport.Entities.ChangeNotificationEvent.Created;
						notification.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
						notification.DateCreated = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate;
						notification.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(((Fenvolia.cSupport.Entities.Change)workItem).Assignee.Identifier);
						notification.Change = new Fenvolia.cSupport.Entities.Change(((Fenvolia.cSupport.Entities.Change)workItem).Identifier);
						notification.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
						notification.InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
						notification.OldAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative();

						cSupport.Services.ChangeNotificationService.Save(notification);

						// The audit text names the root entry and the change's customer; the same
						// text is also written to the customer work history.
						cSupport.Entities.ChangeAuditHistory history = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
						history.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
						history.CreatedDate = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate;
						history.Entry = "- Change created via " + rootName + " Service Request submission by " + ((Fenvolia.cSupport.Entities.Change)workItem).Customer.DisplayName + ".";
						cSupport.Services.ChangeAuditHistoryService.Save(history);

						cSupport.Entities.ChangeCustomerWorkHistory workhistory = new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory();
						workhistory.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
						workhistory.CreatedDate = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate;
						workhistory.Entry = history.Entry;
						cSupport.Services.ChangeCustomerWorkHistoryService.Save(workhistory);

						if(!string.IsNullOrEmpty(auditHistoryCustomFieldLabel))
						{
							cSupport.Entities.ChangeAuditHistory changeHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
							changeHistory.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
							// The custom field entry is stamped 250 ms after the change's created
							// date, so it falls after the creation entry in date order.
							changeHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate.AddMilliseconds(250);
							changeHistory.Entry = auditHistoryCustomFieldLabel;
							cSupport.Services.ChangeAuditHistoryService.Save(changeHistory);
						}

						// Save all the associations and create entries in the audit history
						foreach(cSupport.Entities.Purchase associatedPurchase in purchaseWorkItems)
						{
							// Each child purchase is linked to this change, with one audit entry
							// on the change and one on the purchase, each holding a link to the
							// other.
							cSupport.Services.PurchaseService.SaveAssociatedChange(associatedPurchase, ((Fenvolia.cSupport.Entities.Change)workItem));

							cSupport.Entities.ChangeAuditHistory changeAudHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
							changeAudHistory.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
							changeAudHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate;
							changeAudHistory.Entry = "- Added to Associated Purchases: " + Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(associatedPurchase) + ".";

							cSupport.Services.ChangeAuditHistoryService.Save(changeAudHistory);

							cSupport.Entities.PurchaseAuditHistory purchaseHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							purchaseHistory.PurchaseNumber = associatedPurchase.Number;
							purchaseHistory.CreatedDate = associatedPurchase.CreatedDate;
							purchaseHistory.Entry = "- Added to Associated Changes: " +  Fenvolia.cSupport.Services.ChangeService.GetChangeLink(workItem as  cSupport.Entities.Change) + ".";

							cSupport.Services.PurchaseAuditHistoryService.Save(purchaseHistory);
						}

						// Save all the associations for changes and create entries in the audit history
						foreach(cSupport.Entities.Change associatedChange in changeWorkItems)
						{
							// Child changes are linked in both directions by two
							// SaveAssociatedChange calls with the arguments swapped; each call is
							// followed by an audit entry on the change that received the link.
							cSupport.Services.ChangeService.SaveAssociatedChange(associatedChange, (Fenvolia.cSupport.Entities.Change)workItem);

							cSupport.Entities.ChangeAuditHistory changeAudHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
							changeAudHistory.ChangeNumber = associatedChange.Number;
							changeAudHistory.CreatedDate = associatedChange.CreatedDate;
							changeAudHistory.Entry = "- Added to Associated Changes: " +  Fenvolia.cSupport.Services.ChangeService.GetChangeLink(workItem as  cSupport.Entities.Change) + ".";

							cSupport.Services.ChangeAuditHistoryService.Save(changeAudHistory);

							cSupport.Services.ChangeService.SaveAssociatedChange(workItem as  cSupport.Entities.Change, associatedChange);

							changeAudHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
							changeAudHistory.ChangeNumber = ((Fenvolia.cSupport.Entities.Change)workItem).Number;
							changeAudHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Change)workItem).CreatedDate;
							changeAudHistory.Entry = "- Added to Associated Changes: " + Fenvolia.cSupport.Services.ChangeService.GetChangeLink(associatedChange) + ".";

							cSupport.Services.ChangeAuditHistoryService.Save(changeAudHistory);
						}
					}

					// Commit is reached only when every save in the transaction succeeded.
					TransactionManager.ActiveTransaction.Commit();
				}
				catch(Exception e)
				{
					// On failure the open transaction is rolled back and the exception is
					// rethrown, which stops the whole order; nodes whose transactions were already
					// committed stay saved.
					if(TransactionManager.InTransaction)
					{
						// Rollback transaction and do not pass go nor collect $200
						TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}
			else if(entry.IsPurchase == true)
			{
				// Purchase branch: same structure as the change branch, but the template call also
				// takes eudUrl, and the same counter rule applies to the created date.
				helper.BuiltEntry.PurchaseTemplate = new Fenvolia.cSupport.Entities.PurchaseTemplate(entry.TemplateIdentifier);
				workItem = cSupport.Services.PurchaseService.GetPurchaseFromTemplate(entry.TemplateIdentifier, new Fenvolia.cSupport.Entities.Customer(userId), eudUrl,
					DateTime.Now.AddMilliseconds(counter++ * 10));

				cSupport.Entities.Collections.PurchaseProductCollection productCollection = new Fenvolia.cSupport.Entities.Collections.PurchaseProductCollection();

				cSupport.Entities.Collections.ChangeCollection changeWorkItems = new Fenvolia.cSupport.Entities.Collections.ChangeCollection();
				cSupport.Entities.Collections.PurchaseCollection purchaseWorkItems = new Fenvolia.cSupport.Entities.Collections.PurchaseCollection();

				// For a real service each requested product is loaded from its template product
				// with a full span, cast to PurchaseProduct and given the requested quantity, rate
				// and comments, with dates overwritten only when provided; the products are saved
				// at the end, once the purchase has an identifier.
				if(isRealService)
				{
					// Create product hierarchy
					foreach(Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct productEntry in entry.ServiceCatalogEntryProducts)
					{
						cSupport.Entities.PurchaseProduct addProd = ((cSupport.Entities.PurchaseProduct)Fenvolia.cSupport.Services.TemplateProductService.Get(productEntry.TemplateProductId, new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan(true)));
						addProd.Quantity = productEntry.Quantity;
						addProd.Rate = productEntry.Rate;
						addProd.Comments = productEntry.Comments;
						if(productEntry.Delivery.HasValue)
						{
							addProd.DeliveryDate = productEntry.Delivery.Value;
						}
						if(productEntry.Expected.HasValue)
						{
							addProd.ExpectedDate = productEntry.Expected.Value;
						}
						productCollection.Add(addProd);
					}
				}
				else
				{
					// For a non-real node only the chosen template product ids are kept, joined
					// with colons. Example: ids 4, 7 and 9 build "4:7:9:", which is trimmed to
					// "4:7:9"; with no products the property is left unset.
					StringBuilder selectedTemplateProductBuilder = new StringBuilder();
					foreach(Fenvolia.cSupport.WebServices.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct productEntry in entry.ServiceCatalogEntryProducts)
					{
						selectedTemplateProductBuilder.AppendFormat("{0}:", productEntry.TemplateProductId);
					}
					if(selectedTemplateProductBuilder.Length > 0)
						helper.BuiltEntry.SelectedTemplateProductIds = selectedTemplateProductBuilder.ToString().TrimEnd(":".ToCharArray());
				}

				foreach(cSupport.WebServices.Entities.BuiltServiceCatalogEntry child in entry.Children)
				{
					// Children are recursed with the incremented counter, and their saved work
					// items are sorted by type for the association loops below.
					Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(child, userId, eudUrl, counter, orderResults, serviceCatalogCustomFields, rootName);
					if(childHelper.WorkItem is cSupport.Entities.Change)
					{
						changeWorkItems.Add(childHelper.WorkItem as cSupport.Entities.Change);
					}
					else if(childHelper.WorkItem is cSupport.Entities.Purchase)
					{
						purchaseWorkItems.Add(childHelper.WorkItem as cSupport.Entities.Purchase);
					}

					tempChildren.Add(childHelper.BuiltEntry);
				}

				helper.BuiltEntry.Children = tempChildren;

				// Dependencies are resolved exactly as in the change branch, after Children is
				// assigned.
				foreach(cSupport.Entities.ServiceCatalogEntry dentry in helper.BuiltEntry.ServiceCatalogEntryDependencies)
				{
					cSupport.Entities.BuiltServiceCatalogEntry builtDependentEntry =
						helper.BuiltEntry.GetEntryFromHierarchyByServiceCatalogEntry(dentry);

					helper.BuiltEntry.Dependencies.Add(new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(builtDependentEntry.Identifier));
				}

				// For a purchase the configuration item is set only on the built entry, not on the
				// purchase.
				if(entry.ConfigurationItem != null && entry.ConfigurationItem.Identifier > 0)
				{
					helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
				}

				try
				{
					TransactionManager.BeginTransaction();

					if (isRealService)
					{
						((Fenvolia.cSupport.Entities.Purchase)workItem).AssociatedCost = entry.AssociatedCost;
						// AssociatedCost is set on the purchase just before it is saved, and only
						// for a real service.
						cSupport.Services.PurchaseService.Save(workItem as Fenvolia.cSupport.Entities.Purchase);
					}
					// The result label is the purchase's Title rather than a fixed word, and the
					// number is filled only when the purchase was saved.
					orderResults.Add(new cSupport.Entities.ServiceCatalog.OrderResult(entry.Name, ((cSupport.Entities.Purchase)workItem).Title, isRealService ? ((cSupport.Entities.Purchase)workItem).Number : string.Empty));

					if (isRealService)
					{
						helper.WorkItem = workItem;
						helper.BuiltEntry.Purchase = new Fenvolia.cSupport.Entities.Purchase(workItem.Identifier);
					}
					cSupport.Services.BuiltServiceCatalogEntryService.Save(helper.BuiltEntry);

					string auditHistoryCustomFieldLabel = string.Empty;
					if (isRealService)
					{
						ServiceCatalogCustomField ctf = serviceCatalogCustomFields.Find(sccf => sccf.EntryIdentifier == entry.ServiceCatalogEntryIdentifier);
						if (ctf != null)
						{
							// Custom fields are saved under the PURCHASES collection type, with
							// the same matching by entry identifier as for changes.
							auditHistoryCustomFieldLabel = SaveCustomFieldsForWorkItem(ctf.CustomFields, workItem.Number, workItem.Identifier, CustomCollectionType.PURCHASES);
						}
					}

					foreach(cSupport.Entities.BuiltServiceCatalogEntry childEntry in tempChildren)
					{
						cSupport.Entities.BuiltServiceCatalogEntry child = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(childEntry.Identifier);
						child.Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier);
						cSupport.Services.BuiltServiceCatalogEntryService.Save(child);
					}

					// Only build notifications and associated stuff for real services.
					if (isRealService)
					{
						// create notification & audit history for creation
						cSupport.Entities.PurchaseNotification notification = new Fenvolia.cSupport.Entities.PurchaseNotification();
						notification.PurchaseEvent = cSupport.Entities.PurchaseNotificationEvent.Created;
						notification.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
						notification.DateCreated = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate;
						notification.Purchase = new Fenvolia.cSupport.Entities.Purchase(((Fenvolia.cSupport.Entities.Purchase)workItem).Identifier);
						notification.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
						notification.InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();

						cSupport.Services.PurchaseNotificationService.Save(notification);

						cSupport.Entities.PurchaseAuditHistory history = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
						history.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
						history.CreatedDate = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate;
						// The creator's display name is loaded separately by userId for the audit
						// text, whereas the change branch reads it from the change's customer.
						cSupport.Entities.LoadSpans.CustomerLoadSpan customerLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan();
						customerLoadSpan.DisplayName.Load = true;

						cSupport.Entities.Customer creator = cSupport.Services.CustomerService.Get(userId, customerLoadSpan);
						history.Entry = "- Purchase Request created via " + rootName + " Service Request submission by " + creator.DisplayName + ".";

						cSupport.Services.PurchaseAuditHistoryService.Save(history);

						if(!string.IsNullOrEmpty(auditHistoryCustomFieldLabel))
						{
							cSupport.Entities.PurchaseAuditHistory purchaseHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							purchaseHistory.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
							// Stamped 250 ms after creation, as in the change branch, so the
							// custom field entry falls after the creation entry.
							purchaseHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate.AddMilliseconds(250);
							purchaseHistory.Entry = auditHistoryCustomFieldLabel;
							cSupport.Services.PurchaseAuditHistoryService.Save(purchaseHistory);
						}

						// Save all the associations and create entries in the audit history
						foreach(cSupport.Entities.Change associatedChange in changeWorkItems)
						{
							// Each child change is linked to this purchase once, with an audit
							// entry on the purchase and one on the change.
							cSupport.Services.PurchaseService.SaveAssociatedChange(workItem as  cSupport.Entities.Purchase, associatedChange);

							cSupport.Entities.PurchaseAuditHistory pAudHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							pAudHistory.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
							pAudHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate;
							pAudHistory.Entry = "- Added to Associated Changes: " + Fenvolia.cSupport.Services.ChangeService.GetChangeLink(associatedChange) + ".";

							cSupport.Services.PurchaseAuditHistoryService.Save(pAudHistory);

							cSupport.Entities.ChangeAuditHistory cAudHistory = new Fenvolia.cSupport.Entities.ChangeAuditHistory();
							cAudHistory.ChangeNumber = associatedChange.Number;
							cAudHistory.CreatedDate = associatedChange.CreatedDate;
							cAudHistory.Entry = "- Added to Associated Purchases: " +  Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(workItem as  cSupport.Entities.Purchase) + ".";

							cSupport.Services.ChangeAuditHistoryService.Save(cAudHistory);
						}

						foreach(cSupport.Entities.Purchase associatedPurchase in purchaseWorkItems)
						{
							// Child purchases are linked in both directions by two
							// SaveAssociatedPurchase calls with the arguments swapped, each
							// followed by an audit entry on the receiving purchase.
							cSupport.Services.PurchaseService.SaveAssociatedPurchase(associatedPurchase, workItem as  cSupport.Entities.Purchase);

							cSupport.Entities.PurchaseAuditHistory pAudHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							pAudHistory.PurchaseNumber = associatedPurchase.Number;
							pAudHistory.CreatedDate = associatedPurchase.CreatedDate;
							pAudHistory.Entry = "- Added to Associated Purchases: " +  Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(workItem as  cSupport.Entities.Purchase) + ".";

							cSupport.Services.PurchaseAuditHistoryService.Save(pAudHistory);

							cSupport.Services.PurchaseService.SaveAssociatedPurchase(workItem as  cSupport.Entities.Purchase, associatedPurchase);

							pAudHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							pAudHistory.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
							pAudHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate;
							pAudHistory.Entry = "- Added to Associated Purchases: " + Fenvolia.cSupport.Services.PurchaseService.GetPurchaseLink(associatedPurchase) + ".";

							cSupport.Services.PurchaseAuditHistoryService.Save(pAudHistory);
						}

						// Products are saved last because each needs the saved purchase's
						// Identifier.
						foreach(cSupport.Entities.PurchaseProduct prod in productCollection)
						{
							// This is the last part of the association and we need the identifier for the purchase so lets do that here.
							prod.Purchase = new Fenvolia.cSupport.Entities.Purchase(((Fenvolia.cSupport.Entities.Purchase)workItem).Identifier);
							cSupport.Services.PurchaseProductService.Save(prod);
							// The product name flag is set after the save and before the name is
							// read for the audit text.
							prod.LoadSpan.VendorProduct.Product.Name.Load = true;

							cSupport.Entities.PurchaseAuditHistory lineItemHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
							lineItemHistory.PurchaseNumber = ((Fenvolia.cSupport.Entities.Purchase)workItem).Number;
							lineItemHistory.CreatedDate = ((Fenvolia.cSupport.Entities.Purchase)workItem).CreatedDate;
							// This entry ends with an HTML line break, unlike the other audit
							// entries.
							lineItemHistory.Entry = "- Added to Line Items: " + prod.VendorProduct.Product.Name + ".<br>";

							cSupport.Services.PurchaseAuditHistoryService.Save(lineItemHistory);
						}
					}

					TransactionManager.ActiveTransaction.Commit();
				}
				catch(Exception e)
				{
					if(TransactionManager.InTransaction)
					{
						// Rollback transaction and do not pass go nor collect $200
						TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}
			else if(entry.IsPlaceHolder || !string.IsNullOrEmpty(entry.Link))
			{
				// Placeholder and link nodes create no work item and add no order result, but
				// still advance counter so their children get a later offset. Dependencies are not
				// resolved in this branch.
				counter++; // Everyone gets a new time stamp.
				foreach(cSupport.WebServices.Entities.BuiltServiceCatalogEntry child in entry.Children)
				{
					Fenvolia.cSupport.Entities.ServiceCatalogEntry.ServiceCatalogHelper childHelper = EvaluateAndSaveService(child, userId, eudUrl, counter, orderResults, serviceCatalogCustomFields, rootName);
					tempChildren.Add(childHelper.BuiltEntry);
				}

				if(entry.ConfigurationItem != null && entry.ConfigurationItem.Identifier > 0)
				{
					// The built entry gets the configuration item by identifier; there is no work
					// item to attach it to.
					cSupport.Entities.ConfigurationItem configurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
					configurationItem.LoadSpan.Name.Load = true;
					helper.BuiltEntry.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(entry.ConfigurationItem.Identifier);
				}

				try
				{
					TransactionManager.BeginTransaction();

					// The built entry is saved first so its Identifier exists for the children's
					// Parent link.
					cSupport.Services.BuiltServiceCatalogEntryService.Save(helper.BuiltEntry);

					foreach(cSupport.Entities.BuiltServiceCatalogEntry childEntry in tempChildren)
					{
						cSupport.Entities.BuiltServiceCatalogEntry child = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(childEntry.Identifier);
						child.Parent = new Fenvolia.cSupport.Entities.BuiltServiceCatalogEntry(helper.BuiltEntry.Identifier);
						cSupport.Services.BuiltServiceCatalogEntryService.Save(child);
					}

					TransactionManager.ActiveTransaction.Commit();
				}
				catch(Exception e)
				{
					if(TransactionManager.InTransaction)
					{
						// Rollback transaction and do not pass go nor collect $200
						TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}

			// For an entry that matched no branch, BuiltEntry is returned unsaved and WorkItem is
			// null.
			return helper;
		}

		#endregion

		#region Entity Query related methods

		/// <summary>
		/// Returns a customer collection of all customers whose service requests may be viewed by 
		/// the specified customer.
		/// </summary>
		[WebMethod(Description = "Retrieves a collection of all customers whose service requests may be viewed by the specified customer.")]
		public cSupport.WebServices.Entities.Collections.CustomerCollection
		GetCustomersWithServiceRequests(int currentUserIdentifier, int eudIdentifier)
		{
			// The two entity type flags are combined with a bitwise OR so that both changes and
			// purchases are considered in one call; each customer is then cast to the web type.
			cSupport.Entities.Collections.CustomerCollection entityCustomerCollection = null;
			entityCustomerCollection = cSupport.Services.CustomerCollectionService.GetCustomersWithEudWorkItems(eudIdentifier, currentUserIdentifier,
				(cSupport.Entities.EntityTypes.Change | cSupport.Entities.EntityTypes.Purchase), true);

			cSupport.WebServices.Entities.Collections.CustomerCollection webCollection = new cSupport.WebServices.Entities.Collections.CustomerCollection();

			foreach(cSupport.Entities.Customer customerEntity in entityCustomerCollection)
			{
				webCollection.Add((cSupport.WebServices.Entities.Customer)customerEntity);
			}

			return webCollection;
		}

		[WebMethod(Description = "Retrieves a collection of services requests.")]
		public ArrayList
		GetServiceRequestsForEud(int eudIdentifier, bool changeEnabled, bool purchaseEnabled, EntityQuery changeQuery,
			EntityQuery purchaseQuery, string sortExpression, int maximumRows, int startRowIndex)
		{
			// Collects changes and purchases for the desktop into one list, optionally sorts it,
			// cuts out one page and converts each item to its web type. All matching rows are
			// loaded each call, since sorting and paging happen in memory after the merge.
			List<IWorkItem> rv = new List<IWorkItem>();

			// Get the changes
			if (changeEnabled)
			{
				cSupport.Entities.Collections.ChangeCollection changeCollection;
				changeCollection = GetChangeServiceRequestsForEud(eudIdentifier, changeQuery);

				foreach (cSupport.Entities.Change changeEntity in changeCollection)
				{
					rv.Add(changeEntity);
				}
			}

			// Get the purchases
			if (purchaseEnabled)
			{
				cSupport.Entities.Collections.PurchaseCollection purchaseCollection;
				purchaseCollection = GetPurchaseServiceRequestsForEud(eudIdentifier, purchaseQuery);

				foreach (cSupport.Entities.Purchase purchaseEntity in purchaseCollection)
				{
					rv.Add(purchaseEntity);
				}
			}

			// Sort it
			if (!string.IsNullOrEmpty(sortExpression))
			{
				// Direction is descending only when the expression contains " DESC" with a leading
				// space and in upper case; the property name is the text before the first space.
				// Example: "CreatedDate DESC" sorts by CreatedDate descending, "Number" sorts
				// ascending, and "Number desc" also sorts ascending.
				GenericComparer<IWorkItem>.SortDirection sortDirection = GenericComparer<IWorkItem>.SortDirection.Ascending;
				if (sortExpression.Contains(" DESC"))
				{
					sortDirection = GenericComparer<IWorkItem>.SortDirection.Descending;
				}

				string[] sortExps = sortExpression.Split(' ');
				string Exp = sortExps[0];
				rv.Sort(new GenericComparer<IWorkItem>(sortDirection, Exp));
			}

			// Filter by max rows and start index.
			int actualMaxRows = maximumRows;
			// The page is clipped to the rows left after startRowIndex. Example: 25 items,
			// startRowIndex 20 and maximumRows 10 give 5 rows, items 20 to 24. startRowIndex must
			// not exceed the item count, or GetRange throws ArgumentOutOfRangeException.
			if (rv.Count - startRowIndex < maximumRows)
			{
				actualMaxRows = rv.Count - startRowIndex;
			}
			rv = rv.GetRange(startRowIndex, actualMaxRows);

			ArrayList list = new ArrayList();
			// The ArrayList holds both web types, chosen by each item's runtime type.
			foreach (IWorkItem workItem in rv)
			{
				if (workItem is cSupport.Entities.Change)
				{
					list.Add((cSupport.WebServices.Entities.Change)(workItem as cSupport.Entities.Change));
				}
				else if (workItem is cSupport.Entities.Purchase)
				{
					list.Add((cSupport.WebServices.Entities.Purchase)(workItem as cSupport.Entities.Purchase));
				}
			}

			return list;
		}

		[WebMethod(Description = "Retrieves a count of service requests.")]
		public int
		GetServiceRequestsForEudCount(int eudIdentifier, bool changeEnabled, bool purchaseEnabled, EntityQuery changeQuery,
			EntityQuery purchaseQuery)
		{
			// The total adds the two counts under the same enable flags as
			// GetServiceRequestsForEud, so it matches the list that method pages through.
			int count = 0;

			// Get the changes
			if (changeEnabled)
			{
				count = count + GetChangeServiceRequestsForEudCount(eudIdentifier, changeQuery);
			}

			// Get the purchases
			if (purchaseEnabled)
			{
				count = count + GetPurchaseServiceRequestsForEudCount(eudIdentifier, purchaseQuery);
			}

			return count;
		}

		/// <summary>
		/// Loads the desktop's changes with a small span and replaces each Description with plain
		/// text of at most 499 characters; the shortened value is only set on the returned objects,
		/// not saved.
		/// </summary>
		private cSupport.Entities.Collections.ChangeCollection
		GetChangeServiceRequestsForEud(int eudIdentifier, EntityQuery query)
		{
			// Stick the loadspan in for the collection.
			cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan = new cSupport.Entities.LoadSpans.ChangeLoadSpan();
			loadSpan.CreatedDate.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.Status.EudLabel.Load = true;
			loadSpan.Status.Label.Load = true;
			loadSpan.Customer.DisplayName.Load = true;
			loadSpan.Description.Load = true;
			loadSpan.Priority.Load = true;

			cSupport.Entities.Collections.ChangeCollection collection = null;
			collection = cSupport.Services.ChangeCollectionService.GetChangesForEud(eudIdentifier, query, loadSpan);

			string stripped = null;
			foreach(cSupport.Entities.Change changeEntity in collection)
			{
				stripped = HtmlUtility.RemoveHtmlFromText(changeEntity.Description, Server);
				// Remove(499) keeps the first 499 characters. Example: 600 stripped characters
				// become 499, while exactly 500 are left unchanged because the test is greater
				// than 500.
				if(stripped.Length > 500)
				{
					stripped = stripped.Remove(499);
				}
				changeEntity.Description = stripped;
			}

			return collection;
		}

		/// <summary>
		/// Also used by GetServiceRequestsForEudCount for the change part of the total.
		/// </summary>
		[WebMethod(Description = "Retrieves a count of changes.")]
		public int
		GetChangeServiceRequestsForEudCount(int eudIdentifier, EntityQuery query)
		{
			return cSupport.Services.ChangeCollectionService.GetChangesForEudCount(eudIdentifier, query);
		}

		/// <summary>
		/// Loads the desktop's purchases with status, requester, bill-to and approval fields;
		/// unlike the change version, no description is trimmed.
		/// </summary>
		private cSupport.Entities.Collections.PurchaseCollection
		GetPurchaseServiceRequestsForEud(int eudIdentifier, EntityQuery query)
		{
			// Stick the loadspan in for the collection.
			cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan = new cSupport.Entities.LoadSpans.PurchaseLoadSpan();
			loadSpan.CreatedDate.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.Status.EudLabel.Load = true;
			loadSpan.Status.Label.Load = true;
			loadSpan.Customer.DisplayName.Load = true;
			loadSpan.ShortDescription.Load = true;
			loadSpan.CustomerBillTo.Load = true;
			loadSpan.RepBillTo.Load = true;
			loadSpan.CustomerRequestedBy.Load = true;
			loadSpan.RepRequestedBy.Load = true;
			loadSpan.Status.Position.Load = true;
			loadSpan.Status.Type.Load = true;
			loadSpan.ApprovalState.Load = true;
			loadSpan.CurrentApprovalWorkflowGuid.Load = true;

			cSupport.Entities.Collections.PurchaseCollection collection = null;
			collection = cSupport.Services.PurchaseCollectionService.GetPurchasesForEud(eudIdentifier, query, loadSpan);

			return collection;
		}

		/// <summary>
		/// Also used by GetServiceRequestsForEudCount for the purchase part of the total.
		/// </summary>
		[WebMethod(Description = "Retrieves a count of Purchases.")]
		public int
		GetPurchaseServiceRequestsForEudCount(int eudIdentifier, EntityQuery query)
		{
			return cSupport.Services.PurchaseCollectionService.GetPurchasesForEudCount(eudIdentifier, query);
		}

		#endregion

		#region Retired from serviceCatalogForm

		// ----------------------
		// Needed for wsdl generation of these classes
		// ----------------------
		[WebMethod]
		public cSupport.WebServices.Entities.CustomFieldsDialogOpenAction CustomFieldsDialogOpenActionDummy()
		{
			// Casting -1 yields a value of the enum type whether or not a member has that value.
			return (Fenvolia.cSupport.WebServices.Entities.CustomFieldsDialogOpenAction)(-1);
		}

		/// <summary>
		/// Used for webdisco when generating the proxy.
		/// </summary>
		[WebMethod]
		public void SetServiceCatalogEntryDependenciesDummy()
		{
			cSupport.WebServices.Entities.BuiltServiceCatalogEntry s = new cSupport.WebServices.Entities.BuiltServiceCatalogEntry();
			s.SetServiceCatalogEntryDependencies(string.Empty);
		}
		// ----------------------

		[WebMethod(Description = "Obtains a collection of custom fields.")]
		public CustomFieldCollection GetCustomFieldDefinitions(CustomCollectionType customCollectionType, int eudId)
		{
			// The proxy is disposed right after the single call, before the rows are read from the
			// returned DataSet.
			CustomFieldProxyService CustomFieldProxyService = new CustomFieldProxyService();
			DataSet dataSet = CustomFieldProxyService.GetCustomFieldsInCollection(customCollectionType, eudId);
			CustomFieldProxyService.Dispose();

			CustomFieldCollection fieldList = new CustomFieldCollection();
			// Missing tables or rows yield an empty collection rather than an error.
			if((dataSet.Tables == null) || (dataSet.Tables.Count < 1) || (dataSet.Tables[0].Rows == null) || (dataSet.Tables[0].Rows.Count < 1))
			{
				return fieldList;
			}

			CustomField customField;
			foreach(DataRow dataRow in dataSet.Tables[0].Rows)
			{
				// Check if this field is available for customer use:
				if((bool)dataRow["AVAILABLE_TO_CUSTOMERS"])
				{
					// Only rows marked available to customers become fields. OPTIONS is split on
					// commas into two separate arrays, so "Low,High" gives Options and
					// DisplayValue each holding Low and High. TYPE is read as a short before the
					// enum cast, and every column except DEFAULT_VALUE is cast directly, so a
					// DBNull in one of them throws.
					customField = new CustomField();
					customField.Options = ((string)dataRow["OPTIONS"]).Split(',');
					customField.DisplayValue = ((string)dataRow["OPTIONS"]).Split(',');
					customField.Id = (int)dataRow["ID"];
					customField.IsRequired = (bool)dataRow["REQUIRED"];
					customField.Label = (string)dataRow["LABEL"];
					customField.Type = (Fenvolia.cSupport.Data.Proxy.CustomFieldType)(short)dataRow["TYPE"];

					// A missing default becomes an empty string, so DefaultValue is never null for
					// fields built here.
					if(dataRow["DEFAULT_VALUE"] == System.DBNull.Value)
					{
						customField.DefaultValue = string.Empty;
					}
					else
					{
						customField.DefaultValue = (string)dataRow["DEFAULT_VALUE"];
					}

					fieldList.Add(customField);
				}
			}
			return fieldList;
		}

		/// <summary>
		/// Returns the customer-visible fields of one category or, with includeAncestors, of every
		/// category in its ancestry; MessageName exposes this overload as
		/// GetCustomFieldsForCategoryAndAncestors.
		/// </summary>
		[WebMethod(Description = "Obtains a collection of custom fields associated with a category.", MessageName = "GetCustomFieldsForCategoryAndAncestors")]
		public CustomFieldCollection GetCustomFieldsForCategory(int categoryIdentifier, int eudId, bool includeAncestors)
		{
			DataSet fieldData = new DataSet();
			// Both proxies are disposed when the using block ends, after all DataSets have been
			// fetched.
			using(CategoryProxyService categoryProxy = new CategoryProxyService())
			using(CustomFieldProxyService customFieldProxy = new CustomFieldProxyService())
			{
				if(includeAncestors)
				{
					// With includeAncestors and a category id of 0, nothing is fetched and an
					// empty collection is returned.
					if(categoryIdentifier != 0)
					{
						DataSet ancestoryDataSet = categoryProxy.GetCategoryAncestory(categoryIdentifier);

						if(ancestoryDataSet != null && ancestoryDataSet.Tables["CATEGORIES"].Rows.Count > 0)
						{
							foreach(DataRow row in ancestoryDataSet.Tables["CATEGORIES"].Rows)
							{
								DataSet dataSet = customFieldProxy.GetCustomFieldsForCategory((int)row["ID"], eudId);
								// Each fetched table is renamed to a unique Table_n, where n is
								// the number of tables collected so far, because a DataSet rejects
								// duplicate table names; three ancestor rows give Table_0, Table_1
								// and Table_2. A copy is added because a DataTable can belong to
								// only one DataSet.
								dataSet.Tables[0].TableName = "Table_" + fieldData.Tables.Count.ToString();
								fieldData.Tables.Add(dataSet.Tables[0].Copy());
							}
						}
					}
				}
				else
				{
					fieldData = customFieldProxy.GetCustomFieldsForCategory(categoryIdentifier, eudId);
				}
			}
			CustomFieldCollection fieldList = new CustomFieldCollection();

			if((fieldData.Tables == null) || (fieldData.Tables.Count < 1))
			{
				return fieldList;
			}

			CustomField customField;
			// Every collected table is read in turn; a field returned for more than one category
			// appears once per table.
			foreach(DataTable dataTable in fieldData.Tables)
			{
				foreach(DataRow dataRow in dataTable.Rows)
				{
					// Check if this field is available for customer use:
					if((bool)dataRow["AVAILABLE_TO_CUSTOMERS"])
					{
						customField = new CustomField();
						customField.Options = ((string)dataRow["OPTIONS"]).Split(',');
						customField.DisplayValue = ((string)dataRow["OPTIONS"]).Split(',');
						customField.Id = (int)dataRow["ID"];
						customField.IsRequired = (bool)dataRow["REQUIRED"];
						customField.Label = (string)dataRow["LABEL"];
						customField.Type = (Fenvolia.cSupport.Data.Proxy.CustomFieldType)(short)dataRow["TYPE"];

						if(dataRow["DEFAULT_VALUE"] == System.DBNull.Value)
						{
							customField.DefaultValue = string.Empty;
						}
						else
						{
							customField.DefaultValue = (string)dataRow["DEFAULT_VALUE"];
						}

						fieldList.Add(customField);
					}
				}
			}
			return fieldList;
		}

		/// <summary>
		/// Saves all the corresponding custom fields for a work item.
		/// </summary>
		public string SaveCustomFieldsForWorkItem(CustomField[] fields, string workItemNumber, int workItemID, CustomCollectionType customCollectionType)
		{
			// Builds a two-column table of field ids and values, hands it to the proxy for the
			// given work item, and returns an HTML summary of the values that differ from their
			// defaults. EvaluateAndSaveService calls it while its transaction is open.
			DataSet customFieldDataSet = new DataSet();
			DataTable customFieldsTable = new DataTable();
			DataRow customFieldRow = null;

			StringBuilder returnString = new StringBuilder();

			customFieldsTable.Columns.Add("ID_FIELD", System.Type.GetType("System.Int32"));
			customFieldsTable.Columns.Add("DATA", System.Type.GetType("System.String"));

			// i is 1-based and counts every field, including skipped ones, so the newline is left
			// off only when the changed field is the last element of the array. Example: three
			// fields with changes at the first and third give two lines and no trailing newline;
			// if only the second changed, its line ends with a newline.
			int i = 0;
			foreach(CustomField field in fields)
			{
				++i;
				if(field.DataValue != null)
				{
					// Select "Select field is not stored
					if(!((field.Type == CustomFieldType.DROPDOWN) && (field.DataValue == "-1")))
					{
						// Empty fields are not stored
						if(field.DataValue.Trim() != "")
						{
							customFieldRow = customFieldsTable.NewRow();
							customFieldRow["ID_FIELD"] = field.Id;
							customFieldRow["DATA"] = field.DataValue;

							// A value equal to its default is still stored but not reported in the
							// summary.
							if(field.DataValue != field.DefaultValue)
							{
								// Label, default and value are HTML-encoded because the summary
								// contains bold tags and is written as an audit entry.
								returnString.AppendFormat("Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.{3}", new object[] { System.Net.WebUtility.HtmlEncode(field.Label), System.Net.WebUtility.HtmlEncode(field.DefaultValue), System.Net.WebUtility.HtmlEncode(field.DataValue), (i == fields.Length) ? string.Empty : Environment.NewLine });
							}
							customFieldsTable.Rows.Add(customFieldRow);
						}
					}
				}
			}

			customFieldDataSet.Tables.Add(customFieldsTable);

			// The proxy is called even when no row was added; the summary is returned after the
			// update succeeds.
			using(CustomFieldProxyService proxy = new CustomFieldProxyService())
			{
				proxy.UpdateCustomFieldValues(workItemNumber, customCollectionType, customFieldDataSet, workItemID);
				return returnString.ToString();
			}
		}

		#endregion

		#region Search and products

		/// <summary>
		/// Searches catalogs and top-level entries whose text starts with searchText, keeps those
		/// the user may access, sorts them by name and returns at most 10, with the total count on
		/// the first item.
		/// </summary>
		[WebMethod]
		public List<ServiceCatalogSearchItem> GetServiceCatalogSearchItems(string searchText, int pageNumber, int userId)
		{
			// Get the customer for Access control checking
			CustomerLoadSpan custloadSpan = new CustomerLoadSpan(true);
			custloadSpan.Groups.Load = true;
			custloadSpan.Groups.Name.Load = true;
			custloadSpan.Groups.GroupType.Load = true;

			// Groups are loaded with name and type for the two access checks in the loop.
			Fenvolia.cSupport.Entities.Customer customerEntity = new Fenvolia.cSupport.Entities.Customer(userId, custloadSpan);

			List<ServiceCatalogSearchItem> responses = new List<ServiceCatalogSearchItem>();

			// First search for the catalogs themselves.
			EntityQuery catalogQuery = new EntityQuery();
			// Catalogs are matched only on Name; these matches are used further down only if an
			// accessible entry from the same catalog also matched.
			catalogQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Name", EntityQuery.SearchFilterCondition.StartsWith, searchText));
			ServiceCatalogLoadSpan catalogLoadSpan = new ServiceCatalogLoadSpan();
			catalogLoadSpan.Name.Load = true;
			catalogLoadSpan.GroupsWithAccess.GroupType.Load = true;
			cSupport.Entities.Collections.ServiceCatalogCollection catCol = Fenvolia.cSupport.Services.ServiceCatalogCollectionService.Get(catalogQuery, catalogLoadSpan);

			// Then search for the root entries.
			EntityQuery rootCatalogQuery = new EntityQuery();
			// The four prefix criteria (name, description, configuration item name and change
			// template category) are grouped together and combined with the root-only filter
			// below.
			EntityQuery.SearchFilterGroup rootOrGroup = new EntityQuery.SearchFilterGroup(true);
			rootOrGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Name", EntityQuery.SearchFilterCondition.StartsWith, searchText));
			rootOrGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Description", EntityQuery.SearchFilterCondition.StartsWith, searchText));
			rootOrGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ConfigurationItem.Name", EntityQuery.SearchFilterCondition.StartsWith, searchText));
			rootOrGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ChangeTemplate.Category.Entry", EntityQuery.SearchFilterCondition.StartsWith, searchText));
			rootCatalogQuery.SearchFilters.Add(rootOrGroup);
			// Only entries with no parent are searched.
			rootCatalogQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "Parent.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null));
			ServiceCatalogEntryLoadSpan rCatalogLoadSpan = new ServiceCatalogEntryLoadSpan();
			rCatalogLoadSpan.Name.Load = true;
			rCatalogLoadSpan.ServiceCatalog.Load = true;
			rCatalogLoadSpan.ServiceCatalogEntryThumbnail.Load = true;
			rCatalogLoadSpan.GroupsWithAccess.GroupType.Load = true;
			rCatalogLoadSpan.ServiceCatalog.GroupsWithAccess.GroupType.Load = true;
			cSupport.Entities.Collections.ServiceCatalogEntryCollection rootCatalogCol = ServiceCatalogEntryCollectionService.Get(rootCatalogQuery, rCatalogLoadSpan);

			cSupport.Entities.Collections.ServiceCatalogCollection toLoadCol = new cSupport.Entities.Collections.ServiceCatalogCollection();
			foreach(cSupport.Entities.ServiceCatalogEntry rootEntry in rootCatalogCol)
			{
				// An entry is shown only when both its catalog and the entry pass their group
				// checks.
				if(cSupport.Services.ServiceCatalogService.CanCustomerGroupsAccessServiceCatalog(rootEntry.ServiceCatalog, customerEntity.Groups) &&
					cSupport.Services.ServiceCatalogEntryService.CanCustomerGroupsAccessServiceCatalogEntry(rootEntry, customerEntity.Groups))
				{
					responses.Add(new ServiceCatalogSearchItem()
					{
						Name = rootEntry.Name,
						ServiceID = rootEntry.ServiceCatalog.Identifier,
						ServiceRequestID = rootEntry.Identifier,
						ThumbnailIdentifier = rootEntry.ServiceCatalogEntryThumbnail.Identifier
					});

					// Add the catalog to the OTHER list to be loaded.
					if(!toLoadCol.Contains(rootEntry.ServiceCatalog))
					{
						// The catalog is remembered by identifier; Contains prevents duplicates
						// here and is used below to test the catalog matches.
						toLoadCol.Add(new cSupport.Entities.ServiceCatalog(rootEntry.ServiceCatalog.Identifier));
					}
				}
			}

			foreach(cSupport.Entities.ServiceCatalog cat in catCol)
			{
				// A catalog whose name matched is added only if one of its root entries was added
				// above; catalog items carry no ServiceRequestID or thumbnail.
				if(toLoadCol.Contains(cat))
				{
					responses.Add(new ServiceCatalogSearchItem()
					{
						Name = cat.Name,
						ServiceID = cat.Identifier
					});
				}
			}

			// Skip down to the page they wish based on the page number and order by name.
			int totalCount = responses.Count;
			// Skip uses pageNumber as an item offset, not a page index. Example: pageNumber 10
			// returns items 11 to 20 by name, and pageNumber 1 returns items 2 to 11. totalCount
			// is taken before the cut and stored only on the first returned item, so an empty page
			// carries no total.
			responses = responses.OrderBy(si => si.Name).Skip(pageNumber).Take(10).ToList();
			if(responses.Count > 0)
			{
				responses[0].TotalCount = totalCount;
			}

			return responses;
		}

		[WebMethod]
		public cSupport.WebServices.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct GetServiceCatalogEntryProduct(int templateProductId, int serviceCatalogEntryId)
		{
			// Full template product span plus the nested vendor, product, party names and date
			// intervals that the entry product constructor reads.
			TemplateProductLoadSpan templateLoadSpan = new TemplateProductLoadSpan(true);
			templateLoadSpan.VendorProduct.Product.AssetType.Type.Load = true;
			templateLoadSpan.VendorProduct.Product.Name.Load = true;
			templateLoadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
			templateLoadSpan.VendorProduct.Customer.DisplayName.Load = true;
			templateLoadSpan.VendorProduct.Company.DisplayName.Load = true;
			templateLoadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			templateLoadSpan.DeliveryDateInterval.Load = true;
			templateLoadSpan.ExpectedDateInterval.Load = true;
			templateLoadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
			templateLoadSpan.VendorProduct.Product.Description.Load = true;

			cSupport.Entities.TemplateProduct productEntity = TemplateProductService.Get(templateProductId, templateLoadSpan);
			// ServiceCatalogEntryId is set from the argument as given; it is not checked against
			// the template product.
			return new cSupport.WebServices.Entities.ServiceCatalogEntry.ServiceCatalogEntryProduct(productEntity) { ServiceCatalogEntryId = serviceCatalogEntryId };
		}

		#endregion
		#endregion
		/// <summary>
		/// Holds the custom field values submitted for one catalog entry; OrderServices matches
		/// EntryIdentifier to ServiceCatalogEntryIdentifier and passes CustomFields to
		/// SaveCustomFieldsForWorkItem. Public read-write properties and a parameterless
		/// constructor let it be serialized as a web method parameter.
		/// </summary>
		public class ServiceCatalogCustomField
		{
			/// <summary>
			/// Starts empty, and neither constructor sets it, so it stays empty unless assigned
			/// directly.
			/// </summary>
			private string _categoryString = string.Empty;
			private int _entryIdentifier;
			private int _categoryIdentifier;
			/// <summary>
			/// Starts as an empty array, so a default instance saves no values instead of failing
			/// in the foreach.
			/// </summary>
			private CustomField[] _customFields = new CustomField[0];
			private bool _isChange;
			private bool _isPurchase;
			private bool _requiredCompleted;

			/// <summary>
			/// Compared with the submitted entry's ServiceCatalogEntryIdentifier; the first set
			/// with a matching value is the one used.
			/// </summary>
			public int EntryIdentifier
			{
				get
				{
					return _entryIdentifier;
				}
				set
				{
					_entryIdentifier = value;
				}
			}
			public int CategoryIdentifier
			{
				get
				{
					return _categoryIdentifier;
				}
				set
				{
					_categoryIdentifier = value;
				}
			}
			public string CategoryString
			{
				get
				{
					return _categoryString;
				}
				set
				{
					_categoryString = value;
				}
			}
			public CustomField[] CustomFields
			{
				get
				{
					return _customFields;
				}
				set
				{
					_customFields = value;
				}
			}
			public bool IsChange
			{
				get
				{
					return _isChange;
				}
				set
				{
					_isChange = value;
				}
			}
			public bool IsPurchase
			{
				get
				{
					return _isPurchase;
				}
				set
				{
					_isPurchase = value;
				}
			}
			public bool RequiredCompleted
			{
				get
				{
					return _requiredCompleted;
				}
				set
				{
					_requiredCompleted = value;
				}
			}

			/// <summary>
			/// Parameterless constructor needed for XML deserialization of the web method argument.
			/// </summary>
			public ServiceCatalogCustomField() { }

			public ServiceCatalogCustomField(int entryIdentifier, int categoryIdentifier, CustomField[] customFields, bool isChange, bool isPurchase, bool requiredCompleted)
			{
				EntryIdentifier = entryIdentifier;
				CategoryIdentifier = categoryIdentifier;
				CustomFields = customFields;
				IsChange = isChange;
				IsPurchase = isPurchase;
				RequiredCompleted = requiredCompleted;
			}

			/// <summary>
			/// Copies every value except CategoryString, and shares the same CustomFields array
			/// instead of copying it, so changes to its elements show in both instances.
			/// </summary>
			public ServiceCatalogCustomField(ServiceCatalogCustomField sccf)
			{
				EntryIdentifier = sccf.EntryIdentifier;
				CategoryIdentifier = sccf.CategoryIdentifier;
				CustomFields = sccf.CustomFields;
				IsChange = sccf.IsChange;
				IsPurchase = sccf.IsPurchase;
				RequiredCompleted = sccf.RequiredCompleted;
			}
		}
	}

}
