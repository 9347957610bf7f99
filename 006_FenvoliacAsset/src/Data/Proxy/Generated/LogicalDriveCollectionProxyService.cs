using System;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The LogicalDriveCollectionProxyService class provides services for data access
    /// operations over the LOGICAL_DRIVE table.
    /// </summary>
    internal class LogicalDriveCollectionProxyService : DataProxyService
    {
        public LogicalDriveCollectionProxyService()
            : base()
            {
            }

        /// <summary>
        /// Insert a collection of LogicalDrive.
        /// </summary>
        /// /// <param name="containingTypeIdentifier">
        ///   The containing type identifier
        /// </param>
        /// <param name="collection">
        ///   The type instance collection to insert.
        /// </param>
        public void Insert(Int32 containingTypeIdentifier, Schema.Hardware.LogicalDriveCollection collection)
        {
			// A single drive proxy is reused for every item and disposed once the loop finishes.
			using (LogicalDriveProxyService proxyService = new LogicalDriveProxyService())
			{
				foreach (Schema.Hardware.LogicalDrive collectionType in collection)
				{
					// Results are discarded, so a drive that fails with -1 does not skip the
					// drives after it; an empty collection makes no calls.
					proxyService.Insert(containingTypeIdentifier, collectionType);
				}
			}

        }
    }
}
