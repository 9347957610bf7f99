/*
 * Asset-management page that derives from LicensedPageBase and holds one custom-fields
 * configuration control.
 */
using System;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    public class CustomFields : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;

        /// <summary>
        /// Does no work of its own when the page loads.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
