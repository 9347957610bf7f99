using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update FloppyDriveCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class FloppyDriveCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the FloppyDriveCollectionProxyService
        /// </summary>    
        public FloppyDriveCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New FloppyDriveCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, FloppyDriveCollection collection)
        {
            // One FloppyDriveProxyService serves every drive and is disposed after the loop.
            // Returned keys are discarded, so a failed drive does not stop the rest. A null
            // collection throws to the caller; an empty one writes nothing.
            using (FloppyDriveProxyService floppyDrive = new FloppyDriveProxyService())
            {
                foreach (FloppyDrive floppyDriveItem in collection)
                {
                    // containingTypeIdentifier is passed on as the floppy drive's asset key.
                    floppyDrive.Insert(containingTypeIdentifier, floppyDriveItem);
                }
            }
        }

        #endregion Methods
    }

}
