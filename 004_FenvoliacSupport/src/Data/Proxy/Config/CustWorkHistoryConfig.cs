/*
 * Holds the on/off flag and the auto-post method for customer work history. The flag starts false
 * and the post method starts at CustWHPostMethod.WithReview.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Summary description for CustWorkHistoryConfig.
	/// </summary>
    public class CustWorkHistoryConfig
    {
		internal bool enabled;
		internal CustWHPostMethod autoPost = CustWHPostMethod.WithReview;

        #region Configurable Members

		public bool Enabled
		{
            get { return this.enabled; }
		}

		public CustWHPostMethod AutoPost
		{
            get { return this.autoPost; }
		}

        #endregion
    }
}
