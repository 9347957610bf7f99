/*
 * Lists the support-rep groups in a dialog and moves a set of reps into the group picked on the
 * client. Page_Load binds the group grid on every request, loading only each group's name,
 * description and rep members. The button handler reads the comma-separated rep IDs and the group
 * ID that client script writes into the two hidden fields. It sets that group as each rep's
 * default group and then calls the client's finishSelection() function.
 */
using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	public class ChangeRepGroup : LicensedPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwGroups;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedRepIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedGroupID;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkCopyPermissions;
		protected System.Web.UI.HtmlControls.HtmlTableRow trCopyPermissions;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnChangeGroup;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Data.Proxy.Config.SysConfig.Global.PermissionsEnabled)
			{
				this.trCopyPermissions.Visible = false;
			}

			// The span starts with nothing loaded (false) and turns on only the three properties
			// the grid shows, which keeps the group query narrow.
			GroupLoadSpan lSpan = new GroupLoadSpan(false);
			lSpan.Name.Load = true;
			lSpan.Description.Load = true;
			lSpan.SupportRepMembers.Load = true;

			this.viwGroups.DataSource = GroupCollectionService.GetSupportRepGroups(lSpan);
			this.viwGroups.DataBind();
		}

		private void btnChangeGroup_ServerClick(object sender, System.EventArgs e)
		{
			// Both hidden fields must be non-empty; otherwise no rep is changed and no client
			// script is registered, so the dialog stays open.
			if (!this.txtSelectedRepIDs.Value.Trim().Equals("") && !this.txtSelectedGroupID.Value.Equals(""))
			{
				
				int groupID = int.Parse(this.txtSelectedGroupID.Value);
				Data.Proxy.RepProxyService proxy = new Fenvolia.cSupport.Data.Proxy.RepProxyService();
				
				// Entries must be bare integers: for "3,7", reps 3 and 7 each get the group, while
				// an empty or non-numeric entry makes int.Parse throw partway through, after
				// earlier reps were already changed.
				string[] reps = this.txtSelectedRepIDs.Value.Split(new char[]{','});
				foreach(string rep in reps)
				{
					SupportRepresentativeService.SetDefaultGroup(new SupportRepresentative(int.Parse(rep)),new Group(groupID), this.chkCopyPermissions.Checked);
				}

				// Registered only after every rep has been updated, so the client callback means
				// the whole list was applied.
				this.Page.ClientScript.RegisterStartupScript(GetType(), "reloadRepViewJS", "<script type=\"text/javascript\" language=\"JavaScript\">finishSelection();</script>");

			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnChangeGroup.ServerClick += new System.EventHandler(this.btnChangeGroup_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
