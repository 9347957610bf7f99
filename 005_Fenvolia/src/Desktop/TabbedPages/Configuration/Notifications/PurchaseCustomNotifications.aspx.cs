/*
 * Code-behind page that configures the shared custom-notifications user control for purchases by
 * setting its entity type during page load.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
    public class PurchaseCustomNotifications : LicensedPageBase
    {
        /// <summary>
        /// The field name must match the control's ID in the page markup for ASP.NET to assign it.
        /// </summary>
        protected Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotifications CustomNotificationTreePage;

        #region Events

        /// <summary>
        /// Page load event trapping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.CustomNotificationTreePage.EntityType = EntityTypes.Purchase;
        }

        #endregion
    }
}
