using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DiskPartitionCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class DiskPartitionCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the DiskPartitionCollectionProxyService
        /// </summary>    
        public DiskPartitionCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DiskPartitionCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, DiskPartitionCollection collection, Int32 assetIdentifier)
        {
            // One DiskPartitionProxyService writes every partition and is disposed after the loop.
            // Returned keys are ignored, so one failed partition does not stop the rest. A null
            // collection throws to the caller; an empty one writes nothing.
            using (DiskPartitionProxyService diskPartition = new DiskPartitionProxyService())
            {
                foreach (DiskPartition diskPartitionItem in collection)
                {
                    // containingTypeIdentifier is the disk drive key and goes first, while
                    // assetIdentifier is passed third.
                    diskPartition.Insert(containingTypeIdentifier, diskPartitionItem, assetIdentifier);
                }
            }
        }

        #endregion Methods
    }
}
