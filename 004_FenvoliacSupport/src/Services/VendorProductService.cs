//-----------------------------------------------------------------
// GENERATED SERVICE CLASS
//-----------------------------------------------------------------
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services methods for the VendorProduct entity.
	/// </summary>
	public class VendorProductService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the VendorProductService class.
		/// </summary>
		private VendorProductService()
		{
		}

		#endregion

		#region Service Methods

		/// <summary>
		/// Retrieves a VendorProduct entity.
		/// </summary>
		/// <param name="identifier">The id to filter on.</param>
		/// <param name="loadSpan">Load span for the VendorProduct entity.</param>
		/// <returns>Returns a VendorProduct matching the specified identifier.</returns>
		public static VendorProduct Get( int identifier, VendorProductLoadSpan loadSpan ) 
		{
			// The identifier and load span are checked before the provider opens.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			VendorProduct vendorProduct = null;

			using( VendorProductProvider provider = new VendorProductProvider() )
			{
				// The provider is disposed before the associations below are filled by their own
				// services.
				vendorProduct = provider.Get( identifier, loadSpan );
			}

			#region Associated Customer Load Span Logic

			// Customer, Company, SupportRepresentative and Product are each filled by their own
			// service under the same three conditions: the provider loaded it, it is not new, and
			// its span asks for properties.
			if( vendorProduct.LoadSpan.Customer.State == LoadSpanState.Loaded &&
				!vendorProduct.Customer.IsNew &&
				vendorProduct.LoadSpan.Customer.LoadProperties )
			{
				CustomerService.Fill( vendorProduct.Customer );
			}

			#endregion

			#region Associated Company Load Span Logic

			if( vendorProduct.LoadSpan.Company.State == LoadSpanState.Loaded &&
				!vendorProduct.Company.IsNew &&
				vendorProduct.LoadSpan.Company.LoadProperties )
			{
				CompanyService.Fill( vendorProduct.Company );
			}

			#endregion

			#region Associated SupportRepresentative Load Span Logic

			if( vendorProduct.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded &&
				!vendorProduct.SupportRepresentative.IsNew &&
				vendorProduct.LoadSpan.SupportRepresentative.LoadProperties )
			{
				SupportRepresentativeService.Fill( vendorProduct.SupportRepresentative );
			}

			#endregion

			#region Associated Product Load Span Logic

			if( vendorProduct.LoadSpan.Product.State == LoadSpanState.Loaded &&
				!vendorProduct.Product.IsNew &&
				vendorProduct.LoadSpan.Product.LoadProperties )
			{
				ProductService.Fill( vendorProduct.Product );
			}

			#endregion

			return vendorProduct;
		}

		/// <summary>
		/// Populates associations of the VendorProduct entity with data.
		/// </summary>
		/// <param name="vendorProduct">Entity to be populated.</param>
		internal static void Fill( VendorProduct vendorProduct )
		{
			ValidateEntity( vendorProduct, "vendorProduct" );

			// When the span does not ask for properties, the entity is returned unchanged with no
			// provider opened.
			if( vendorProduct.LoadSpan.LoadProperties )
			{
				using( VendorProductProvider provider = new VendorProductProvider() )
				{
					provider.Fill( vendorProduct );
				}
			}
		}

		/// <summary>
		/// Saves the entity.
		/// </summary>
		/// <param name="vendorProduct">Entity instance for which to save.</param>
		public static void Save( VendorProduct vendorProduct )
		{
			ValidateEntity( vendorProduct, "vendorProduct", false );

			// A clean entity returns at once, with no database call and no change to load-span
			// states.
			if( !vendorProduct.LoadSpan.IsDirty )
				return;

			using( VendorProductProvider provider = new VendorProductProvider() )
			{
				// IsNew alone decides between insert and update; this overload has no duplicate or
				// required-field checks.
				if( vendorProduct.IsNew )
					provider.Insert( vendorProduct );
				else
					provider.Update( vendorProduct );
			}

			UpdateDirtyLoadSpanStatuses( vendorProduct.LoadSpan );
		}

		/// <summary>
		/// Unlike Get, nothing is validated here; product and loadSpan are passed to the provider
		/// as given.
		/// </summary>
		public static VendorProduct GetLowestBid( Product product, VendorProductLoadSpan loadSpan )
		{
			using( VendorProductProvider provider = new VendorProductProvider() )
				return provider.GetLowestBid( product, loadSpan );
		}
		
        /// <summary>
        /// Save all tables until a vendor-product exists using the product type.
        /// </summary>
        /// <param name="vendorProduct">Company-Product relation.</param>
        /// <param name="assetType">Asset type that will be used to populate and save them.</param>
        /// <param name="product">Product that will be used to populate and save them.</param>
        /// <param name="vendorIdentifier">Vendor/company identifier.</param>
        /// <param name="vendorType">Type of vendor/company.</param>
        public static void Save( VendorProduct vendorProduct, AssetType assetType, Product product,
			                     int vendorIdentifier, int vendorType )
        {
            // create copies of data as it will be required in cases of update
            VendorProductCollection vendorProducts = new VendorProductCollection();
            // newVendorProduct starts as a new entity and is replaced only when exactly one match
            // is found; whether it is still new decides if the create path below runs.
            VendorProduct newVendorProduct = new VendorProduct();
            try
            {
				// Select a vendor product by using available data.
                EntityQuery query = new EntityQuery();
                // vendorType 0 throws at once, and the catch below swallows that only for type 0,
                // so type 0 skips the search and goes straight to creation. A type that matches no
                // case adds no vendor filter, so the search then matches on product name and asset
                // type only.
                switch( vendorType )
                {
                    case 0:
                        throw new Exception();
                    case EntityTypes.Customer:
                        query.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
                            "Customer.Identifier", EntityQuery.SearchFilterCondition.Is, vendorIdentifier ) );
                        break;
                    case EntityTypes.Company:
                        query.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
                            "Company.Identifier", EntityQuery.SearchFilterCondition.Is, vendorIdentifier ) );
                        break;
					case EntityTypes.SupportRepresentative:
						query.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
							"SupportRepresentative.Identifier", EntityQuery.SearchFilterCondition.Is, vendorIdentifier ) );
						break;
                }
                // The match also requires the same product name and the same asset type text.
                query.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
                    "Product.Name", EntityQuery.SearchFilterCondition.Is, product.Name ) );
                query.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
                    "Product.AssetType.Type", EntityQuery.SearchFilterCondition.Is, assetType.Type ) );

                // A full span, plus the three product fields that the update copies and the asset
                // type text.
                VendorProductLoadSpan loadSpan = new VendorProductLoadSpan( true );
                loadSpan.Product.AllowPartialQuantities.Load = true;
                loadSpan.Product.AvailableToEUD.Load = true;
                loadSpan.Product.Description.Load = true;
                loadSpan.Product.AssetType.Type.Load = true;

                // get the vendor-products
                vendorProducts = VendorProductCollectionService.Get( query, loadSpan );
                // With exactly one match, its price and three product fields are updated. With
                // zero or two or more matches, nothing is written, newVendorProduct stays new, and
                // a new record is created below.
                if( vendorProducts.Count == 1 )
                {
                    newVendorProduct = vendorProducts[ 0 ];
                    // A fresh Product carrying only the matched identifier takes the copied fields
                    // and is saved after the vendor-product.
                    Product updatedProduct = new Product( newVendorProduct.Product.Identifier );
                    updatedProduct.AllowPartialQuantities = product.AllowPartialQuantities;
                    updatedProduct.AvailableToEUD = product.AvailableToEUD;
                    updatedProduct.Description = product.Description;
                    newVendorProduct.Price = vendorProduct.Price;
                    Save( newVendorProduct );
                    ProductService.Save( updatedProduct );
                }
            }
            catch
            {
				// vendor-product could not be found
                if( vendorType != 0 )
                    throw;
            }
            // Reached when no single vendor-product was matched, which includes every call with
            // vendorType 0. For any other type, a failed search is rethrown and never gets here.
            if( newVendorProduct.IsNew )
            {
				// no existing vendor-product was found
                try
                {
                    // The asset type is looked up by its Type text. A single match replaces the
                    // passed-in assetType with the stored one.
                    EntityQuery assetTypeQuery = new EntityQuery();
                    assetTypeQuery.SearchFilters.Add( new EntityQuery.SearchFilterCriteria(
                        "Type", EntityQuery.SearchFilterCondition.Is, assetType.Type ) );
                    AssetTypeLoadSpan assetTypeLoadSpan = new AssetTypeLoadSpan( false );
                    assetTypeLoadSpan.Type.Load = true;
                    AssetTypeCollection types = AssetTypeCollectionService.Get( assetTypeQuery, assetTypeLoadSpan );
                    if( types.Count == 1 )
                        assetType = types[ 0 ];
                    else
                    {
                        // With zero or several matches, the passed-in assetType is reset to
                        // defaults, and below it is saved only if it is new.
                        assetType.IsPcAsset = false;
                        assetType.OptionalFields = 0;
                        assetType.TrackMaintenance = false;
                        assetType.TrackWarranty = false;
                        assetType.MaintenanceWhoToNotify = AssetNotificationRecipient.None;
                        assetType.WarrantyWhoToNotify = AssetNotificationRecipient.None;
                        assetType.MaintenanceOtherEmail = "";
                        assetType.WarrantyOtherEmail = "";
                        assetType.DefaultMaintenanceInterval = 0;
                        assetType.DefaultWarrantyInterval = 0;
                        assetType.MaintenanceExpirationDays = 0;
                        assetType.WarrantyExpirationDays = 0;
                        assetType.PendingDeletion = false;
                    }
                }
                catch
                { 
                    // asset-type could not be found
                }
                // A failed asset-type search is ignored, and assetType stays as passed or as
                // reset.
                try
                {
                    // The product is searched by the resolved asset type's Type and by name. A
                    // single match replaces the product parameter; otherwise the passed-in product
                    // is used.
                    ProductCollection products = ProductCollectionService.Get( new EntityQuery()
                        {
                            SearchFilters =
                            {
                                new EntityQuery.SearchFilterCriteria( "AssetType.Type",                              
                                              EntityQuery.SearchFilterCondition.Is, assetType.Type ),
                                new EntityQuery.SearchFilterCriteria( "Name",
                                              EntityQuery.SearchFilterCondition.Is, product.Name )
                            }
                        },
                        new ProductLoadSpan( false ) );
                    if( products.Count == 1 )
                        product = products[ 0 ];
                }
                catch
                { 
					// product could not be found
                }
                // The chain vendorProduct → product → assetType is linked, then saved in that
                // order: asset type (only if new), product, then vendor-product.
                product.AssetType = assetType;
                vendorProduct.Product = product;
                if( assetType.IsNew )
                    AssetTypeService.Save( assetType );
                ProductService.Save( product );
                // Calls the single-argument Save, which writes nothing if the vendor-product's
                // span is not dirty.
                Save( vendorProduct );
            }
        }

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <param name="vendorProduct">Entity instance to delete.</param>
		public static void Delete( VendorProduct vendorProduct )
		{
			// Any exception from the provider, including a constraint failure, reaches the caller;
			// this Delete has no pending-deletion fallback.
			ValidateEntity( vendorProduct, "vendorProduct" );

			using( VendorProductProvider provider = new VendorProductProvider() )
			{
				provider.Delete( vendorProduct );
			}
		}

		#endregion
	}
}
