/*
 * Declares a licensed page holding a custom fields configuration control; its load handler is
 * empty, so the page adds no logic of its own on load.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement
{
    public class CustomFields : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
