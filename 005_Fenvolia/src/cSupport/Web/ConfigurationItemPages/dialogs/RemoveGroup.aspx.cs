/*
 * Removes one or more groups from each of a set of configuration items. The group list is rebound
 * on every load. A hidden field carries the chosen configuration item identifiers across
 * postbacks. When the confirm button is clicked, PerformRemoveGroup reads the groups ticked in the
 * grid's row selector column. It strips those groups from every chosen item, saves each item, and
 * registers a client script that either completes the view action or shows the error message.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Data.Proxy;
using mivaTix.Framework.Web;
using System.Web.UI;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.ConfigurationItemPages.dialogs
{
	/// <summary>
	/// Summary description for RemoveGroup.
	/// </summary>
	public class RemoveGroup : ActionPageBase
	{
		#region Declarations
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm frmRemove;
		protected System.Web.UI.WebControls.Label lblSelectGroup;
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwConfigurationItemGroups;
		protected System.Web.UI.WebControls.Label lblConfirmRemove;
		protected System.Web.UI.WebControls.Button btnConfirmRemove;
		/// <summary>
		/// Carries the chosen configuration item identifiers as one comma-separated string, so the
		/// selection inherited from ActionPageBase survives each postback.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
		#endregion

		#region Page Events
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with endResponse set to true ends the request, so a rep without
			// the configuration items role never reaches the grid binding below.
			if (!CurrentRepProxyService.IsInRole(ModuleRoleTypes.ConfigurationItems))
			{
				// Deny Permission
				this.DenyPermission();
			}

			// Only the group name and its configuration item members are requested for the grid
			// rows.
			GroupLoadSpan loadSpan = new GroupLoadSpan(false);
			loadSpan.Name.Load = true;
			loadSpan.ConfigurationItemMembers.Load = true;

			this.viwConfigurationItemGroups.RowClick = "openConfigurationItemGroups";
			// This runs on postbacks too, so the grid is rebuilt before the button click handler
			// reads the ticked rows.
			this.viwConfigurationItemGroups.DataSource = GroupCollectionService.GetConfigurationItemGroups(loadSpan);
			this.viwConfigurationItemGroups.DataBind();
			// On the first request the field is empty and is filled from SelectedIdentifiers, for
			// example 4 and 7 become "4,7". Later requests split "4,7" back into the two
			// identifiers.
			if (this.txtUnprocessedIdentifiers.Value.Length > 0)
			{
				this.SelectedIdentifiers = this.txtUnprocessedIdentifiers.Value.Split(new char[] { ',' });
			}
			else
			{
				this.txtUnprocessedIdentifiers.Value = string.Join(",", this.SelectedIdentifiers);
			}
		}
		#endregion

		#region Page Management Functions
		private void DenyPermission()
		{
			this.Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}
		#endregion

		#region Events
		private void btnConfirmRemove_Click(object sender, System.EventArgs e)
		{
			this.PerformRemoveGroup();
		}
		#endregion

		#region Web Form Parent Methods
		private void PerformRemoveGroup()
		{
			try
			{
				// With no chosen items nothing is changed and no script is registered.
				if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
				{
                    // The row selector column supplies the identifiers of the groups ticked in the
                    // grid.
                    RowSelectorColumn column = RowSelectorColumn.FindColumn(this.viwConfigurationItemGroups);

					GroupLoadSpan groupLS = new GroupLoadSpan(false);
					groupLS.Name.Load = true;

					ConfigurationItemLoadSpan configurationItemLS = new ConfigurationItemLoadSpan(false);
					configurationItemLS.Groups.Load = true;
					configurationItemLS.Groups.Name.Load = true;
					configurationItemLS.Guid.Load = true;

					// Every chosen item is paired with every ticked group, so 3 items and 2 groups
					// give 6 group lookups and 3 saves.
					foreach (string configurationItemID in this.SelectedIdentifiers)
					{
						Fenvolia.cSupport.Entities.ConfigurationItem configurationItem = Fenvolia.cSupport.Services.ConfigurationItemService.Get(int.Parse(configurationItemID), configurationItemLS);
						foreach (string groupID in column.SelectedIdentifiers)
						{
							Group group = Fenvolia.cSupport.Services.GroupService.Get(int.Parse(groupID), groupLS);
							// The Contains check skips groups the item does not belong to, so a
							// ticked group that is absent from an item leaves that item's groups
							// unchanged.
							if (configurationItem.Groups.Contains(group))
							{
								configurationItem.Groups.Remove(group);
							}
						}
						// Each item is saved once, after all of its group removals.
						Fenvolia.cSupport.Services.ConfigurationItemService.Save(configurationItem);
					}
					string strCloseWindowJS = @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>";
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", strCloseWindowJS);

				}
			}
			catch (Exception ex)
			{
				// The message is placed inside a single-quoted JavaScript string. Backslashes are
				// doubled first, so the backslashes added for quotes and line breaks are not
				// doubled again. For example, It's becomes It\'s.
				string errMsg = ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
				// Any failure stops the loop, so items after the failing one are not processed;
				// the script alerts the message and then calls finishDeletion.
				string jScript = "<script type=\"text/javascript\" language='javascript'>alert('" + errMsg + "'); finishDeletion();</script>";
				this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", jScript);
			}
		}
		#endregion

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnConfirmRemove.Click += new System.EventHandler(this.btnConfirmRemove_Click);
		}
		#endregion
	}
}
