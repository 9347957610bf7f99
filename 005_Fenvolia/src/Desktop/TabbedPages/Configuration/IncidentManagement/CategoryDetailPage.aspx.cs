/*
 * Code-behind for a LicensedPageBase page hosting a CategoryDetail control; Page_Load does
 * nothing, leaving all behaviour to that control and the base class.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Desktop.UserControls.Configuration.IncidentManagement;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
	/// <summary>
	/// Summary description for CategoryDetailPage.
	/// </summary>
	public class CategoryDetailPage : LicensedPageBase
	{
        protected CategoryDetail CategoryDetail;

		#region Event Handlers

		protected void Page_Load(object sender, EventArgs e)
		{ }

		#endregion
	}
}
