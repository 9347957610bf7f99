/*
 * Hosts the impact and urgency configuration control; the page adds no behaviour of its own.
 */
using System;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
  public partial class ImpactUrgency : Fenvolia.cSupport.Web.UI.LicensedPageBase
  {

    protected void Page_Load(object sender, EventArgs e)
    {

    }
  }
}
