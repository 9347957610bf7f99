/*
 * Hosts the custom notifications control on a licensed page and, on each load, sets that control's
 * entity type to service contracts so the control works with service contract notifications.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Desktop.UserControls.Configuration.Notifications;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Notifications
{
    public class ServiceContractCustomNotifications : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected CustomNotifications CustomNotificationTreePage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on postbacks as well as on the first request, so every request sets the
            // entity type.
            CustomNotificationTreePage.EntityType = EntityTypes.ServiceContract;
        }
    }
}
