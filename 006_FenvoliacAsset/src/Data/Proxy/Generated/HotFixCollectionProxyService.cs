using System;
using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update HotFixCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class HotFixCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the HotFixCollectionProxyService
        /// </summary>    
        public HotFixCollectionProxyService()
        {
        }

        #region Methods

        /// <summary>
        /// Saves New HotFixCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, HotFixCollection collection)
        {
            // One HotFixProxyService writes every hotfix and is disposed after the loop. Returned
            // keys are ignored, so a failed hotfix does not stop the rest. A null collection
            // throws to the caller; an empty one writes nothing.
            using (HotFixProxyService hotFix = new HotFixProxyService())
            {
                foreach (HotFix hotFixItem in collection)
                {
                    // containingTypeIdentifier is passed on as the hotfix's asset key.
                    hotFix.Insert(containingTypeIdentifier, hotFixItem);
                }
            }
        }
        #endregion Methods
    }
}
