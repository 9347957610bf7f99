/*
 * Holds whether categories are enabled and how deep they go, read-only to callers. Depth starts at
 * 3 and the flag at false until assigned.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Summary description for CategoryConfig.
	/// </summary>
    public class CategoryConfig
    {
        internal bool enabled;
        internal int depth = 3;

        #region Configurable Members

        public bool Enabled
        {
            get { return this.enabled; }
        }

        public int Depth
        {
            get { return this.depth; }
        }

        #endregion
    }
}
