/*
 * Exposes vendor-product lookups and updates as static calls. Each call opens its own
 * VendorProductCollectionProvider, passes the arguments through unchanged and disposes the
 * provider on return, so calls share no state. Methods that validate a load span do so before
 * opening the provider, and the query overload of Get also rejects a null query. The preInsertIds
 * lists travel alongside a product or vendor to the matching count, read and UpdatePreInsert
 * methods. Overloads without a getAvailableToEud flag forward false to the full overload.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class VendorProductCollectionService : ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private VendorProductCollectionService() { }

        #endregion

        #region Get Methods

        public static VendorProductCollection Get(VendorProductLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                // Returning inside the using block still disposes the provider once the collection
                // has been produced.
                return provider.Get(loadSpan);
            }
        }

        public static VendorProductCollection Get(EntityQuery query, VendorProductLoadSpan loadSpan)
        {
            // The query is checked before the load span, so a call missing both reports the query.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// The query, product and preInsertIds go to the provider exactly as given; only the load
        /// span is checked here.
        /// </summary>
        public static VendorProductCollection GetForProduct(VendorProductLoadSpan loadSpan, EntityQuery query, Product product, List<int> preInsertIds)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetForProduct(loadSpan, query, product, preInsertIds);
            }
        }

        /// <summary>
        /// Count and update methods take no load span and check nothing before opening the
        /// provider.
        /// </summary>
        public static int GetForProductCount(Product product, List<int> preInsertIds)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetForProductCount(product, preInsertIds);
            }
        }

        public static VendorProductCollection GetForVendor(VendorProductLoadSpan loadSpan, EntityQuery query, int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetForVendor(loadSpan, query, vendorId, vendorType, preInsertIds);
            }
        }
        public static void UpdatePreInsertForProduct(Product product, List<int> preInsertIds)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                provider.UpdatePreInsertForProduct(product, preInsertIds);
            }
        }

        public static int GetForVendorCount(int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetForVendorCount(vendorId, vendorType, preInsertIds);
            }
        }

        public static void UpdatePreInsertForVendor(int vendorId, EntityTypes vendorType, List<int> preInsertIds)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                provider.UpdatePreInsertForVendor(vendorId, vendorType, preInsertIds);
            }
        }

        /// <summary>
        /// Passes the three separate pre-insert id lists straight to the provider, together with
        /// the vendor type and product.
        /// </summary>
        public static List<IVendor> GetVendorsForVendorType(EntityTypes vendorType, Product product, List<int> preInsertCustomerIds, List<int> preInsertCompanyIds, List<int> preInsertRepIds)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetVendorsForVendorType(vendorType, product, preInsertCustomerIds, preInsertCompanyIds, preInsertRepIds);
            }
        }

        public static List<IVendor> GetVendorsForAssetType(AssetType assetType)
        {
            // Same result as calling the two-argument overload with getAvailableToEud set to
            // false.
            return VendorProductCollectionService.GetVendorsForAssetType(assetType, false);
        }
        public static List<IVendor> GetVendorsForAssetType(AssetType assetType, bool getAvailableToEud)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetVendorsForAssetType(assetType, getAvailableToEud);
            }
        }

        public static VendorProductCollection GetForAssetTypeAndVendor(VendorProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, Purchase purchase)
        {
            // Forwards with getAvailableToEud false; the full overload performs the load span
            // check.
            return VendorProductCollectionService.GetForAssetTypeAndVendor(loadSpan, vendorId, vendorType, assetType, purchase, false);
        }
        public static VendorProductCollection GetForAssetTypeAndVendor(VendorProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, Purchase purchase, bool getAvailableToEud)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetForAssetTypeAndVendor(loadSpan, vendorId, vendorType, assetType, purchase, getAvailableToEud);
            }
        }

        public static VendorProductCollection GetAllRepVendorProducts(VendorProductLoadSpan loadSpan, SupportRepresentative rep)
        {
            using (VendorProductCollectionProvider provider = new VendorProductCollectionProvider())
            {
                return provider.GetAllRepVendorProducts(loadSpan, rep);
            }
        }

        #endregion
    }
}
