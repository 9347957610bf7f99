/*
 * Code-behind for a licensed page whose load handler does nothing; its one designer field holds a
 * Sessions control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
  public partial class Sessions : LicensedPageBase
  {
    protected void Page_Load(object sender, EventArgs e)
    { 
    }
  }
}
