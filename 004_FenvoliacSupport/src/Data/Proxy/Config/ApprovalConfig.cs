namespace Fenvolia.cSupport.Data.Proxy.Config
{
    public class ApprovalConfig
    {
        /// <summary>
        /// Determines if approval processing is enabled.
        /// </summary>
        internal bool enabled = false;
        public bool Enabled
        {
            get { return this.enabled; }
        }

        public ApprovalConfig()
        { }
    }
}
