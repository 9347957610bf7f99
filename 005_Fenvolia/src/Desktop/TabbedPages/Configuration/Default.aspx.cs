/*
 * Shows the configuration menu either as tiles or as icons, choosing by the
 * ConfigurationViewOption cookie on each load. SetViewOptionVisibility makes one of the two user
 * controls visible and hides the other, and can also rebind the chosen menu.
 */
using System;
using System.Web;
using Fenvolia.Desktop.UserControls.Configuration;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration
{
    /// <summary>
    /// Summary description for Default.
    /// </summary>
    public class Default : LicensedPageBase
    {
        protected UserControls.Configuration.ConfigurationTiles ConfigurationTiles;
        protected UserControls.Configuration.ConfigurationIcons ConfigurationIcons;

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Passes false, so the menu is only shown or hidden here, not rebound.
            SetViewOptionVisibility(Request.Cookies["ConfigurationViewOption"], false);
            Trace.Write("Fenvolia.Desktop.TabbedPages.Configuration.Default.Page_Load finished");
        }

        #endregion

        /// <summary>
        /// Sets display preferences with respect to the
        /// http cookie that was saved by the user. 
        /// </summary>
        internal void SetViewOptionVisibility(HttpCookie httpCookie, bool rebindControl)
        {
            ConfigurationViewOption confOption = Shared.GetConfigurationViewOption(httpCookie);
            // An option other than Tiles or Icons matches no case and leaves both controls'
            // visibility unchanged.
            switch (confOption)
            {
                case ConfigurationViewOption.Tiles:
                    ConfigurationTiles.Visible = true;
                    ConfigurationIcons.Visible = false;
                    // Only the control being shown is rebound; the hidden one is left as is.
                    if (rebindControl)
                        ConfigurationTiles.MenuDataBind();
                    break;
                case ConfigurationViewOption.Icons:
                    ConfigurationTiles.Visible = false;
                    ConfigurationIcons.Visible = true;
                    if (rebindControl)
                        ConfigurationIcons.MenuDataBind();
                    break;
            }
        }
    }
}
