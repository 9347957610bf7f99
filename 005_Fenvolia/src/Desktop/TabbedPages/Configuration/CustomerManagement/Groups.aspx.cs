/*
 * Code-behind for a LicensedPageBase page that hosts the Groups configuration user control;
 * Page_Load is empty, so the control and base class supply all the page's behaviour.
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
    /// Summary description for Groups.
    /// </summary>
    public class Groups : LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups uxGroup;

        protected void Page_Load(object sender, EventArgs e) { }
    }
}
