using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update InfraredDeviceCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class InfraredDeviceCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the InfraredDeviceCollectionProxyService
        /// </summary>    
        public InfraredDeviceCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New InfraredDeviceCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, InfraredDeviceCollection collection)
        {
            // One InfraredDeviceProxyService handles every device and is disposed after the loop.
            // Any value returned per item is not used. A null collection throws to the caller; an
            // empty one writes nothing.
            using (InfraredDeviceProxyService infraredDevice = new InfraredDeviceProxyService())
            {
                foreach (InfraredDevice infraredDeviceItem in collection)
                {
                    // containingTypeIdentifier is passed on unchanged with each device.
                    infraredDevice.Insert(containingTypeIdentifier, infraredDeviceItem);
                }
            }
        }

        #endregion Methods
    }

}
