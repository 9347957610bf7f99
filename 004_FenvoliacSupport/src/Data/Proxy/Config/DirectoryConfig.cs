namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Summary description for DirectoryConfig.
	/// </summary>
    public class DirectoryConfig
    {
        /// <summary>
        /// A public field created eagerly, so it is non-null unless something assigns null to it.
        /// </summary>
        public SyncronizationConfig Syncronization = new SyncronizationConfig();
    }
}
