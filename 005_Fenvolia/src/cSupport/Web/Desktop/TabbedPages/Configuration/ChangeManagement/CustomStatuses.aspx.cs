/*
 * Hosts the change custom statuses user control; Page_Load adds no logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ChangeManagement
{
	public partial class CustomStatuses : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		protected void Page_Load(object sender, EventArgs e)
		{
       
		}
	}
}
