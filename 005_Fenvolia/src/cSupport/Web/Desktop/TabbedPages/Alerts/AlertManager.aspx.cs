/*
 * Alerts page whose code only hides the outer master page's menu on every load. The alert viewer
 * and the body update panel are declared for the markup and for user controls.
 */
namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Alerts
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.Desktop.MasterPages;

    public class AlertManager : LicensedPageBase
    {
        //This is the Updatepanel that is the body's updatepanel
        //This is defined here so that the user controls can access it
        protected UpdatePanel uxUpdatePanel_Body;
        protected Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer uxAlertViewer;

        /// <summary>
        /// Master.Master is the master of this page's master; the as-cast gives null unless that
        /// page is a Site.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            (Master.Master as Site).ShowPageMenu = false;
        }
    }
}
