/*
 * A page whose load handler does nothing; all of its content comes from markup and the base class.
 */
using System;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ProblemManagement
{
    public partial class CustomStatuses : LicensedPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
