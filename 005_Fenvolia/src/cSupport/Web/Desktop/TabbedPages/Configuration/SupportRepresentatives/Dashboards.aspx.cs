/*
 * Code-behind for a licensed page with an empty load handler; its designer field holds a
 * DashboardsPage user control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
  public partial class Dashboards : LicensedPageBase
  {
    protected void Page_Load(object sender, EventArgs e)
    {
    }
  }
}
