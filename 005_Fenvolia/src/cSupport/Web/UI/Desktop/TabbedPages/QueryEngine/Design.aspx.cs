/*
 * Each load hides the site page menu. If the current rep holds none of the three creation roles
 * (private view, private chart or shared view), the query designer is replaced by the
 * access-denied panel.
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
    public class Design : LicensedPageBase
    {
        protected Designer uxQueryDesigner;
        protected Panel uxPanel_AccessDenied;

        protected void Page_Load(object sender, EventArgs e)
        {
            (Master.Master as Site).ShowPageMenu = false;

            // Any one of these roles keeps the designer visible. The check runs on every load,
            // postbacks included, so losing a role takes effect on the next request.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Private)
                && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private)
                && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Shared))
            {
                uxQueryDesigner.Visible = false;
                uxPanel_AccessDenied.Visible = true;
            }
        }
    }
}
