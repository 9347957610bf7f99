using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service provides methods to get AuditHistories.
	/// </summary>
	public class AssetAuditHistoryCollectionService : ServiceBase
	{
        /// <summary>
        /// Prevents a default instance of the AssetAuditHistoryCollectionService class from being created.
        /// </summary>
        private AssetAuditHistoryCollectionService() { }

		/// <summary>
		/// Get the default lookup for asset audit histories.
		/// </summary>
        public static AssetAuditHistoryCollection Get(AssetAuditHistoryLoadSpan loadSpan)
		{
			// The load span is validated before a provider is created. The using block disposes
			// the provider whether Get returns or throws.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(AssetAuditHistoryCollectionProvider provider = new AssetAuditHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a list of asset audit histories given the EntityQuery.
		/// </summary>
		public static AssetAuditHistoryCollection Get(EntityQuery query, AssetAuditHistoryLoadSpan loadSpan)
		{
			// A null query is rejected before the load span is checked or a provider is opened.
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (AssetAuditHistoryCollectionProvider provider = new AssetAuditHistoryCollectionProvider())
				return provider.Get(query, loadSpan);			
		}

        /// <summary>
        /// assetID is passed to the provider without a range check, so zero or negative values
        /// reach it as given.
        /// </summary>
        public static AssetAuditHistoryCollection Get(AssetAuditHistoryLoadSpan loadSpan, int assetID)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (AssetAuditHistoryCollectionProvider provider = new AssetAuditHistoryCollectionProvider())
            {
                return provider.Get(loadSpan, assetID);
            }
        }
    }
}
