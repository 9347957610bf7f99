/*
 * Builds the report menu's sub-items on the first request and handles clicks that post back from
 * it. The root item gets a "New Report" entry and a "Documentation" entry that opens a PDF in a
 * new window. A posted-back click either asks the hosting page's report list to show its message
 * or redirects to the report builder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.Desktop.TabbedPages.Reports;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.UserControls.Reports
{
  public partial class SQLReportMenu : UserControl
  {
    protected void Page_Load(object sender, EventArgs e)
    {
        // The items are added only on the first request; on postback the menu's own state already
        // holds them, and adding them again would duplicate them.
        if (!IsPostBack)
        {
           // Disable postback on the root item
           uxRadMenu.Items[0].PostBack = false;
            
           // Add the "New Report" sub node
           uxRadMenu.Items[0].Items.Add(new Telerik.Web.UI.RadMenuItem("New Report"));

           // Add the "Documentation" sub node
           Telerik.Web.UI.RadMenuItem item = new Telerik.Web.UI.RadMenuItem("Documentation", this.ResolveUrl("~/Help/UsingSQLReportingWithiSupport.pdf"));
           item.Target = "_blank";
           // With postback off, this item only follows its link to the PDF, so clicking it never
           // reaches uxRadMenu_ItemClick.
           item.PostBack = false;
           uxRadMenu.Items[0].Items.Add(item);

        }
    }

    protected void uxRadMenu_ItemClick(object sender, Telerik.Web.UI.RadMenuEventArgs e)
    {
      // The cast to Explorer throws InvalidCastException if this control sits on any other page
      // type and the report builder is disabled.
      if (SysConfig.Global.SqlReportBuilderEnabled == false)
      {
        ((Explorer)this.Page).SQLReportListControl.ShowMessage = true;
      }
      else
      {
        Response.Redirect(SysConfig.Global.SqlReportServerURL + "/reportbuilder/reportbuilder.application");
      }
    }
  }
}
