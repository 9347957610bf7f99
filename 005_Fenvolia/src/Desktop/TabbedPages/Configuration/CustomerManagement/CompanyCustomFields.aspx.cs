/*
 * Hosts the company custom fields configuration control; page load adds nothing.
 */
using System;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
  public partial class CompanyCustomFields : Fenvolia.cSupport.Web.UI.LicensedPageBase
  {

    protected void Page_Load(object sender, EventArgs e)
    {

    }
  }
}
