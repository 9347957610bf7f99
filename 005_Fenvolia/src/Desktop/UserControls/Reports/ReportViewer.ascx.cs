/*
 * On the first load, points the report viewer at the report server URL from SysConfig and at the
 * ItemPath request parameter. The last path segment is HTML-encoded and shown as the title; for
 * example, "/Sales/Monthly" gives "Monthly".
 */
using System;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.UserControls.Reports
{
    public partial class ReportViewer : System.Web.UI.UserControl
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.ReportViewer1.ServerReport.ReportServerUrl = new Uri(SysConfig.Global.SqlReportServerURL);
                this.ReportViewer1.ServerReport.ReportPath = Request.Params["ItemPath"];
                string[] oReportItem = Request.Params["ItemPath"].Split('/');

                this.uxReportTitle.Text = Server.HtmlEncode(oReportItem[oReportItem.GetUpperBound(0)]);
            }
        }
        #endregion
    }
}
