/*
 * Code-behind for a LicensedPageBase page that embeds the CustomFieldsConfiguration user control;
 * with an empty Page_Load, the page relies on that control and its base class for all its
 * behaviour.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Web.Common.userControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
	/// <summary>
	/// Summary description for CustomFields.
	/// </summary>
	public class CustomFields : LicensedPageBase
	{
        protected cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;

		#region Event Handlers

		protected void Page_Load(object sender, EventArgs e)
		{ }

		#endregion
	}
}
