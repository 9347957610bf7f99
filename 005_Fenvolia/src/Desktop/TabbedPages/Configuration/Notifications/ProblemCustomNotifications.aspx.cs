/*
 * Code-behind page that hosts the same custom-notifications user control as the incident and
 * purchase pages, pointing it at problems on load.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
    public class ProblemCustomNotifications : LicensedPageBase
    {
        protected Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotifications CustomNotificationTreePage;

        #region Events

        /// <summary>
        /// Page load event trapping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only this enum value sets the page apart from its sibling pages.
            this.CustomNotificationTreePage.EntityType = EntityTypes.Problem;
        }

        #endregion

    }

}
