/*
 * Asset-management page that derives from LicensedPageBase and holds one configuration Groups
 * control.
 */
using System;

using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    public class Groups : LicensedPageBase
    { 
        /// <summary>
        /// Fully qualified because the enclosing page class is also named Groups.
        /// </summary>
        protected Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups uxGroup;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
