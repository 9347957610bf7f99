using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update FloppyControllerCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class FloppyControllerCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the FloppyControllerCollectionProxyService
        /// </summary>    
        public FloppyControllerCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New FloppyControllerCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, FloppyControllerCollection collection)
        {
            // One FloppyControllerProxyService serves every controller and is disposed after the
            // loop. Returned keys are discarded, so a failed controller does not stop the rest. A
            // null collection throws to the caller; an empty one writes nothing.
            using (FloppyControllerProxyService floppyController = new FloppyControllerProxyService())
            {
                foreach (FloppyController floppyControllerItem in collection)
                {
                    // containingTypeIdentifier is passed on as the controller's asset key.
                    floppyController.Insert(containingTypeIdentifier, floppyControllerItem);
                }
            }
        }

        #endregion Methods
    }

}
