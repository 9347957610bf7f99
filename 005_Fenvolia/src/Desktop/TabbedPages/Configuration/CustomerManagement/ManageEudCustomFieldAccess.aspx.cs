/*
 * Code-behind for a page that derives from LicensedPageBase and holds one
 * ManageEudCustomFieldAccess user control; its Page_Load handler runs no code.
 */
using System;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public partial class ManageEudCustomFieldAccess : LicensedPageBase
    {
        #region Event Handling

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
