/*
 * Removes each customer picked in a query view from the customer groups selected in this dialog.
 * Page_Load checks the Customer_Edit role, binds all customer groups to the grid and keeps the
 * picked customer ids in a hidden field across postbacks. On confirm, PerformRemoveGroup loads
 * each customer with its groups and primary group and drops every selected group. It clears the
 * primary group when it is one of them and saves the customer. The completion script is registered
 * at the end, or an alert if anything throws.
 */
using System;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs
{
	/// <summary>
	/// Summary description for RemoveGroup.
	/// </summary>
	public class RemoveGroup : ActionPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCustomerGroups;
		protected System.Web.UI.WebControls.Button btnConfirmRemove;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Edit))
			{
				this.DenyPermission();
			}
			GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
			groupLoadSpan.Name.Load = true;
			groupLoadSpan.CustomerMembers.Load = true;
			viwCustomerGroups.RowClick = "openCustomerGroups";
			viwCustomerGroups.DataSource = GroupCollectionService.GetCustomerGroups(groupLoadSpan);
			viwCustomerGroups.DataBind();
			if(txtUnprocessedIdentifiers.Value.Length > 0)
			{
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			}
			else
			{
				txtUnprocessedIdentifiers.Value = string.Join(",",SelectedIdentifiers);
			}
		}

		private void DenyPermission() 
		{
			// Passing true ends the response, so the grid is not bound for a rep without the role.
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
		}

		private void btnConfirmRemove_Click(object sender, System.EventArgs e)
		{
			PerformRemoveGroup();
		}
		


		private void PerformRemoveGroup()
		{

			RowSelectorColumn identifiers;
			
			GroupLoadSpan groupLoadSpan;

			CustomerLoadSpan customerLoadSpan;

			Customer c;

			Group group;

			string error;

			string closeWindowJS;


			// One try covers the whole batch: if the third customer fails, the first two stay
			// saved, the rest are skipped and only the alert is registered.
			try
			{
				if(SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
				{
					identifiers = RowSelectorColumn.FindColumn(viwCustomerGroups);
					groupLoadSpan = new GroupLoadSpan(false);
					groupLoadSpan.Name.Load = true;

					customerLoadSpan = new CustomerLoadSpan(false);
					customerLoadSpan.Groups.Load = true;
					customerLoadSpan.Groups.Name.Load = true;
					customerLoadSpan.PrimaryGroup.Load = true;
					customerLoadSpan.Guid.Load = true;
					foreach(string entryIdentifier in SelectedIdentifiers)
					{
						c = CustomerService.Get(int.Parse(entryIdentifier),customerLoadSpan);
						foreach(string rowIndex in identifiers.SelectedIdentifiers)
						{
							// The selected identifier is used as the group id directly.
							group = GroupService.Get(int.Parse(rowIndex), groupLoadSpan);
							if(c.Groups.Contains(group))
							{
								c.Groups.Remove(group);
							}
							// A customer whose primary group is being removed gets a new, empty
							// Group as its primary group.
							if(c.PrimaryGroup == group)
							{
								c.PrimaryGroup = new Group();
							}
						}
						CustomerService.Save(c);
					}
					string closeWindow = @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>";
					Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", closeWindow);
				}
			}
			catch(Exception ex)
			{
				error = ex.Message.Replace(@"\",@"\\").Replace("'",@"\'").Replace("\r",@"\r").Replace("\n",@"\n");
				// Backslashes are escaped before quotes and line breaks so the added backslashes
				// stay single; after the alert, finishDeletion is called.
				closeWindowJS = @"<script type=""text/javascript"" language='javascript'>alert('"+error+@"'); finishDeletion();</script>";
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", closeWindowJS);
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnConfirmRemove.Click += new System.EventHandler(this.btnConfirmRemove_Click);  
		}
		#endregion
	}
}
