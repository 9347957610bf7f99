/*
 * Shows, in a popup grid, the groups that the rep given by the RepIdentifier query value belongs
 * to, with only the group names loaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.Web.UI.WebControls;

using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	public class SelectGroup : LicensedPageBase
	{
		protected HtmlForm frmSelectGroup;
		protected ScriptManager uxScriptManager;
		protected HtmlTableRow trDialogButtons;
		protected cSupportDataGrid viwGroups;

		#region page load

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// With no RepIdentifier the grid is left unbound; a non-numeric value makes int.Parse
			// throw.
			if( Request.QueryString["RepIdentifier"] == null )	return;

			int iRepID = int.Parse( Request.QueryString["RepIdentifier"] );
			GroupLoadSpan gls = new GroupLoadSpan(false);
			gls.Name.Load = true;

			viwGroups.DataSource =
				GroupCollectionService.GetGroupsForMember(
				new SupportRepresentative(iRepID), gls );

			viwGroups.DataBind();
		viwGroups.Visible = true;
		}
		#endregion
	}
}
