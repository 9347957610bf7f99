/*
 * Adds one or more groups to each of a set of configuration items, following the same page flow as
 * the matching remove dialog. On every load the page checks the rep's role and rebinds the group
 * grid. It also moves the chosen item identifiers between the hidden field and
 * SelectedIdentifiers. The confirm click gives every chosen item every ticked group it lacks and
 * saves each item. A save failure is reported per item, and a completion script is registered once
 * the loop ends.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Data.Proxy;
using System.Web.UI;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs
{
	/// <summary>
	/// Summary description for AddGroup.
	/// </summary>
	public class AddGroup : ActionPageBase
	{
		#region Declarations
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm frmRemove;
		protected System.Web.UI.WebControls.Label lblSelectGroup;
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwConfigurationItemGroups;
		protected System.Web.UI.WebControls.Label lblConfirmAdd;
		protected System.Web.UI.WebControls.Button btnConfirmAdd;
		/// <summary>
		/// Comma-separated copy of the chosen configuration item identifiers, kept so postbacks can
		/// restore SelectedIdentifiers.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
		#endregion

		#region Page Events
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The redirect ends the response, so the rest of Page_Load only runs for reps holding
			// the configuration items role.
			if (!CurrentRepProxyService.IsInRole(ModuleRoleTypes.ConfigurationItems))
			{
				// Deny Permission
				this.DenyPermission();
			}

			// The group grid needs only each group's name and configuration item members.
			GroupLoadSpan loadSpan = new GroupLoadSpan(false);
			loadSpan.Name.Load = true;
			loadSpan.ConfigurationItemMembers.Load = true;

			this.viwConfigurationItemGroups.RowClick = "openConfigurationItemGroups";
			this.viwConfigurationItemGroups.DataSource = GroupCollectionService.GetConfigurationItemGroups(loadSpan);
			this.viwConfigurationItemGroups.DataBind();
			// First pass: the empty field receives the joined identifiers, for example "12,15".
			// Postbacks: the stored text is split on commas to restore the selection.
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
		private void btnConfirmAdd_Click(object sender, System.EventArgs e)
		{
			this.PerformAddGroup();
		}
		#endregion

		#region Web Form Parent Methods
		private void PerformAddGroup()
		{
			// Without chosen items the method does nothing and registers no script.
			if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
			{
                // Ticked rows in the grid's row selector column give the group identifiers to add.
                RowSelectorColumn column = RowSelectorColumn.FindColumn(this.viwConfigurationItemGroups);

				GroupLoadSpan groupLS = new GroupLoadSpan(false);
				groupLS.Name.Load = true;

				// The item's groups are loaded so the Contains check below can see existing
				// memberships.
				ConfigurationItemLoadSpan configurationItemLS = new ConfigurationItemLoadSpan(false);
				configurationItemLS.Groups.Load = true;
				configurationItemLS.Guid.Load = true;

				foreach (string configurationItemID in this.SelectedIdentifiers)
				{
					Fenvolia.cSupport.Entities.ConfigurationItem configurationItem = Fenvolia.cSupport.Services.ConfigurationItemService.Get(int.Parse(configurationItemID), configurationItemLS);
					foreach (string groupID in column.SelectedIdentifiers)
					{
						Group group = Fenvolia.cSupport.Services.GroupService.Get(int.Parse(groupID), groupLS);
						// Groups the item already has are skipped, so ticking an existing group
						// adds no second entry.
						if (!configurationItem.Groups.Contains(group))
						{
							configurationItem.Groups.Add(group);
						}
					}
					// Only the save is guarded. A failed save registers an alert and the loop
					// moves on to the next item, while a failing lookup or int.Parse leaves the
					// method.
					try
					{
						Fenvolia.cSupport.Services.ConfigurationItemService.Save(configurationItem);
					}
					catch (Exception exception)
					{
						// Backslashes are escaped before quotes and line breaks so the text stays
						// a valid single-quoted JavaScript literal; a line break becomes the two
						// characters \n.
						string errMsg = exception.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
						string jScript = "<script type=\"text/javascript\" language='javascript'>alert('" + errMsg + "');</script>";
						this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", jScript);
					}
				}
				// Registered after the loop, whether or not any individual save failed.
				string strCloseWindowJS = @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>";
				this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", strCloseWindowJS);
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
			this.btnConfirmAdd.Click += new System.EventHandler(this.btnConfirmAdd_Click);
		}
		#endregion
	}
}
