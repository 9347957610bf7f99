/*
 * Code-behind for a LicensedPageBase page hosting an EndUserDesktopDesign user control; its own
 * Page_Load does nothing, so the page's behaviour lies in that control and the base class.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    /// <summary>
    /// Summary description for EndUserDesktopNewStyle.
    /// </summary>
    public class EndUserDesktopNewStyle : LicensedPageBase
    {
        protected UserControls.Configuration.CustomerManagement.EndUserDesktopDesign uxEndUserDesktopPage;

        protected void Page_Load(object sender, EventArgs e) { }
    }
}
