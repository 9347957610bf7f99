using System;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The NetworkAdapterCollectionProxyService class provides services for data access
    /// operations over the NETWORK_ADAPTER table.
    /// </summary>
    internal class NetworkAdapterCollectionProxyService : DataProxyService
    {
        public NetworkAdapterCollectionProxyService()
            : base()
            {
            }

        /// <summary>
        /// Insert a collection of NetworkAdapter.
        /// </summary>
        /// /// <param name="containingTypeIdentifier">
        ///   The containing type identifier
        /// </param>
        /// <param name="collection">
        ///   The type instance collection to insert.
        /// </param>
        public void Insert(Int32 containingTypeIdentifier, Schema.Hardware.NetworkAdapterCollection collection)
        {
			// One adapter proxy is reused for all items and disposed when the loop ends.
			using (NetworkAdapterProxyService proxyService = new NetworkAdapterProxyService())
			{
				foreach (Schema.Hardware.NetworkAdapter collectionType in collection)
				{
					// Each adapter insert also writes its configuration and list rows; the
					// returned id is ignored, so one failure does not stop later adapters.
					proxyService.Insert(containingTypeIdentifier, collectionType);
				}
			}

        }
    }
}
