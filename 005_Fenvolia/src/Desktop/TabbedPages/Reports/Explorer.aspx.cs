/*
 * Report explorer page that shows the report list and menu only when SQL Server Reporting is
 * enabled. When reporting is off, a message panel is shown and both controls are hidden.
 * Representatives without the report-manager role never see the menu. The internal property gives
 * other code in the assembly access to the list control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.Desktop.UserControls.Reports;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Reports
{
    public class Explorer : LicensedPageBase
    {
        protected SQLReportMenu SQLReportMenu;
        protected SQLReportList SQLReportList;
        protected Panel uxPanelMessage;

        protected void Page_Load( object sender, EventArgs e )
        {
            if ( !SysConfig.Global.SqlServerReportingEnabled )
            {
                uxPanelMessage.Visible = true;
                SQLReportList.Visible = false;
                SQLReportMenu.Visible = false;
            }
            // This check runs whether or not reporting is enabled, so it can only hide the menu
            // further and never shows it again.
            if (!CurrentRepProxyService.IsInRole(AccessRoleTypes.Report_Manager | AccessRoleTypes.Report_Manager | AccessRoleTypes.Report_Manager))
            {
                SQLReportMenu.Visible = false;
            }
        }

        /// <summary>
        /// Reads or replaces the same field the page uses, so a replacement set here is the control
        /// that Page_Load hides.
        /// </summary>
        internal SQLReportList SQLReportListControl
        {
            get { return SQLReportList; }
            set { SQLReportList = value; }
        }
    }
}
