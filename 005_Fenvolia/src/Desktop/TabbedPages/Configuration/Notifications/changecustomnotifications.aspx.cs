using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
	/// <summary>
	/// Hosts the custom notification tree control for change entities.
	/// </summary>
	public class ChangeCustomNotifications : LicensedPageBase
	{
		protected Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotifications CustomNotificationTreePage;

		protected void Page_Load(object sender, EventArgs e)
		{
			// This is set on every request, postbacks included, so the control always works with
			// the Change entity type.
			CustomNotificationTreePage.EntityType = EntityTypes.Change;
        }
    }
}
