/*
 * Declares a page on the licensed page base whose load handler is empty, so it adds no logic of
 * its own.
 */
namespace Fenvolia.Desktop.TabbedPages.Configuration.CMDB
{
    using System;
    using System.Web.UI;

    /// <summary>
    /// Summary description for Groups.
    /// </summary>
    public partial class Groups : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
