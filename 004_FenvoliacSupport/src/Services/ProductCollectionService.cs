using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using System.Collections.Generic;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// The service class for obtaining Product entity collections.
    /// </summary>
    public class ProductCollectionService : ServiceBase
    {
        /// <summary>
        /// Private constructor preventing direct instantiation of this class. Only
        /// static methods may be called on this class.
        /// </summary>
        private ProductCollectionService() 
        { 
        }
    
        /// <summary>
        /// Builds a Product entity collection from all Product entities, pre-loading data based
        /// on the specified load span.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional Product entity information to load when building the collection.</param>
        /// <returns>A Product entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The loadSpan argument was null.</exception>
        public static ProductCollection Get(ProductLoadSpan loadSpan)
        {   
            // Only the load span is validated; with no query, every Product entity is requested.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The return value is produced before Dispose runs at the end of the using block.
            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }
    
        /// <summary>
        /// Builds a Product entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of Product entities.</param>
        /// <param name="loadSpan">A ProductLoadSpan specifying additional Product entity information to load when building the collection.</param>
        /// <returns>A Product entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProductCollection Get(EntityQuery query, ProductLoadSpan loadSpan)
        {   
            // The query is checked before the load span, so with both null the exception names
            // "query". The WHERE clause itself is validated by the provider.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }   
        }

        /// <summary>
        /// Builds a Product entity collection from a SELECT query defined by an existing EntityQuery,
        /// pre-loading data based on the specified load span.
        /// </summary>
        /// <param name="query">An encapsulation of a SELECT query used to retrieve a collection of Product entities.</param>
        /// <param name="loadSpan">A ProductLoadSpan specifying additional Product entity information to load when building the collection.</param>
        /// <param name="commandTimeout">The amount of time, in seconds, that the provider should wait for the underlying SELECT query to execute.</param>
        /// <returns>A Product entity collection.</returns>
        /// <exception cref="System.ArgumentNullException">The query or loadSpan argument was null.</exception>
        /// <exception cref="Fenvolia.cSupport.Exceptions.ServiceException">The query argument contained no WHERE clause or contained an invalid WHERE clause.</exception>
        public static ProductCollection Get(EntityQuery query, ProductLoadSpan loadSpan, int commandTimeout)
        {   
            // These are the same checks, in the same order, as the two-argument overload; only
            // commandTimeout is added.
            if (query == null)
            {   
                throw new System.ArgumentNullException("query");
            }   

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                // commandTimeout is in seconds and is not range-checked here, so zero or negative
                // values reach the provider unchanged.
                return provider.Get(query, loadSpan, commandTimeout);
            }   
        }

        /// <summary>
        /// Returns Products where Vendor subsrcibination is not tied to the given vendor.
        /// </summary>
        /// <param name="loadSpan">A load span specifying additional Product entity information to load when building the collection.</param>
        /// <param name="preInsertIds">Ids to be added to the returning list, outside vendor subscription and valid for EUD subscribed or not</param>
        public static ProductCollection GetExcludingVendor(ProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, List<int> preInsertIds)
        {
            // Only the load span is validated. vendorId, vendorType, assetType and preInsertIds go
            // to the provider as given, including a null preInsertIds list.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                // The caller's List instance is passed rather than a copy, so the provider
                // receives the same list object.
                return provider.GetExcludingVendor(loadSpan, vendorId, vendorType, assetType, preInsertIds);
            }
        }

        /// <summary>
        /// Gets a product collection for an asset type and a given vendor.
        /// </summary>
        /// <param name="loadSpan">The load span indicating which child data should be loaded (if any).</param>
        /// <param name="vendorId">The identifier of the vendor to load.</param>
        /// <param name="vendorType">The type of the vendor to load.</param>
        /// <param name="assetType">The asset type (Hardware vs Software).</param>
        /// <returns>A populated ProductCollection.</returns>
        public static ProductCollection GetForAssetTypeAndVendor(ProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, Purchase purchase)
        {
            // The load span is the only argument checked. vendorId is not range-checked, and
            // purchase is not null-checked before it reaches the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                return provider.GetForAssetTypeAndVendor(loadSpan, vendorId, vendorType, assetType, purchase);
            }
        }

        /// <summary>
        /// Gets a product collection for an asset type.
        /// </summary>
        /// <param name="loadSpan">The load span indicating which child data should be loaded (if any).</param>
        /// <param name="assetType">The asset type (Hardware vs Software).</param>
        /// <param name="getAvailableToEud">Whether to get only available to enduser desktop or get all or get ones that are allowed in public forms</param>
        /// <returns>A populated ProductCollection.</returns>
        public static ProductCollection GetForAssetType(ProductLoadSpan loadSpan, AssetType assetType, bool getAvailableToEud)
        {
            // Only the load span is validated; assetType and getAvailableToEud are passed through
            // unchanged.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ProductCollectionProvider provider = new ProductCollectionProvider())
            {
                return provider.GetForAssetType(loadSpan, assetType, getAvailableToEud);
            }
        }
    }
}
