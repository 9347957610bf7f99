/*
 * Page around the end user desktop design control; the page itself has no logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
  public partial class EndUserDesktopDesign : Fenvolia.cSupport.Web.UI.LicensedPageBase
  {
    protected void Page_Load(object sender, EventArgs e)
    {
    }
  }
}
