/*
 * Each load hides the site page menu and gates the query designer on one role. A rep without the
 * custom view creation role sees the access-denied panel in place of the designer.
 */
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine;
using Fenvolia.Desktop.MasterPages;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine
{
    public class DesignCustom : LicensedPageBase
    {
        protected Designer uxQueryDesigner;
        protected Panel uxPanel_AccessDenied;

        protected void Page_Load(object sender, EventArgs e)
        {
            (Master.Master as Site).ShowPageMenu = false;

            // Only the custom role counts here; the private and shared creation roles give no
            // access to this designer.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Custom))
            {
                uxQueryDesigner.Visible = false;
                uxPanel_AccessDenied.Visible = true;
            }
        }
    }
}
