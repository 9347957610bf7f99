/*
 * Master page code that, on the first request only, passes the menuid request value to the
 * breadcrumb control; postbacks skip this.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Fenvolia.Desktop.MasterPages
{
	public partial class Configuration : System.Web.UI.MasterPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				Breadcrumb.MenuId = Request["menuid"];
			}
		}
	}
}
