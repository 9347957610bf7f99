using System;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DesktopMonitorCollection instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class DesktopMonitorCollectionProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the DesktopMonitorCollectionProxyService
        /// </summary>    
        public DesktopMonitorCollectionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DesktopMonitorCollection to the DataAccessService
        /// </summary>
        /// <param name="collection">the new objects we will insert into the database</param>
        public void Insert(Int32 containingTypeIdentifier, DesktopMonitorCollection collection)
        {
            // One DesktopMonitorProxyService serves every monitor and is disposed after the loop.
            // Each returned key is discarded, so a failed monitor (-1) does not stop the rest. A
            // null collection throws to the caller; an empty one writes nothing.
            using (DesktopMonitorProxyService desktopMonitor = new DesktopMonitorProxyService())
            {
                foreach (DesktopMonitor desktopMonitorItem in collection)
                {
                    // containingTypeIdentifier is passed on as the monitor's asset key.
                    desktopMonitor.Insert(containingTypeIdentifier, desktopMonitorItem);
                }
            }
        }

        #endregion Methods
    }

}
