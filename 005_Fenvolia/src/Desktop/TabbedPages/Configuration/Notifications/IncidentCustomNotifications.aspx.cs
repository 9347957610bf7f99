/*
 * Code-behind page that reuses the shared custom-notifications user control and, on page load,
 * sets its entity type to incident.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
    public class IncidentCustomNotifications : LicensedPageBase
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
            // Set on every load, postbacks included, because nothing here checks IsPostBack.
            this.CustomNotificationTreePage.EntityType = EntityTypes.Incident;
           
        }

        #endregion
    }
}
