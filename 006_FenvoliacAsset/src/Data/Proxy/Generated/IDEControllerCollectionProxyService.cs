using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update IDEControllerCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class IDEControllerCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the IDEControllerCollectionProxyService
        /// </summary>    
        public IDEControllerCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New IDEControllerCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, IDEControllerCollection collection)
        {
            // One IDEControllerProxyService serves every controller and is disposed after the
            // loop. Returned keys are discarded, so a failed controller does not stop the rest. A
            // null collection throws to the caller; an empty one writes nothing.
            using (IDEControllerProxyService ideController = new IDEControllerProxyService())
            {
                foreach (IDEController ideControllerItem in collection)
                {
                    // containingTypeIdentifier is passed on as the controller's asset key.
                    ideController.Insert(containingTypeIdentifier, ideControllerItem);
                }
            }
        }

        #endregion Methods
    }

}
