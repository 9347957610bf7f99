/*
 * Hosts a CustomNotification user control; the page adds no logic of its own.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.UI;


namespace Fenvolia.Desktop.TabbedPages.Configuration.Notifications
{
	public class CustomNotification : LicensedPageBase
	{
		protected Fenvolia.Desktop.UserControls.Configuration.Notifications.CustomNotification CustomNotificationPage;

		/// <summary>
		/// Left empty, so all behaviour comes from the hosted control and the base page.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
