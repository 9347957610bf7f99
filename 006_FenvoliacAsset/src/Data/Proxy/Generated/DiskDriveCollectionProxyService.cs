using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DiskDriveCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class DiskDriveCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the DiskDriveCollectionProxyService
        /// </summary>    
        public DiskDriveCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DiskDriveCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, DiskDriveCollection collection)
        {
            // One DiskDriveProxyService handles every drive and is disposed after the loop.
            // Returned keys are ignored, so a failed drive does not stop the others. A null
            // collection throws to the caller; an empty one writes nothing.
            using (DiskDriveProxyService diskDrive = new DiskDriveProxyService())
            {
                foreach (DiskDrive diskDriveItem in collection)
                {
                    // Each drive also writes its own partitions. containingTypeIdentifier is used
                    // as the drive's asset key.
                    diskDrive.Insert(containingTypeIdentifier, diskDriveItem);
                }
            }
        }

        #endregion Methods
    }
}
