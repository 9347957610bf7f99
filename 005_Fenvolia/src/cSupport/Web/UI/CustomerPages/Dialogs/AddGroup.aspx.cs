/*
 * Adds each customer picked in a query view to customer groups chosen in this dialog. Page_Load
 * checks the Customer_Edit role, binds every customer group to the grid and carries the picked
 * customer ids across postbacks in a hidden field. On confirm, PerformAddGroup reads the grid's
 * two row-selector columns: the first gives the groups to add and the second a primary group. Each
 * customer is loaded, given the missing groups and the primary group, and saved. A failure is
 * shown as an alert before the next customer is handled.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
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
	/// Summary description for AddGroup.
	/// </summary>
	public class AddGroup : ActionPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCustomerGroups;
		protected System.Web.UI.WebControls.Button btnConfirmAdd;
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
				// On a postback the hidden field restores the ids, so "12,15" gives {"12","15"};
				// on the first request the field is filled from SelectedIdentifiers.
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

		private void btnConfirmAdd_Click(object sender, System.EventArgs e)
		{
			PerformAddGroup();
		}
		


		private void PerformAddGroup()
		{
			if(SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				RowSelectorColumn identifiers = RowSelectorColumn.FindColumn(viwCustomerGroups);
				RowSelectorColumn groups = RowSelectorColumn.FindColumn(viwCustomerGroups,1);
				GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
				groupLoadSpan.Name.Load = true;
				CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
				customerLoadSpan.Groups.Load = true;
				customerLoadSpan.Guid.Load = true;
				Group primaryGroup = null;
				// Each selected row index is mapped through DataKeys to a group id; with several
				// rows selected, only the last one becomes primaryGroup.
				foreach(string rowIndex in groups.SelectedIdentifiers)
				{
					primaryGroup = GroupService.Get(int.Parse(viwCustomerGroups.DataKeys[int.Parse(rowIndex)].ToString()), groupLoadSpan);
				}
				foreach(string entryIdentifier in SelectedIdentifiers)
				{
					Customer customerEntry = CustomerService.Get(int.Parse(entryIdentifier),customerLoadSpan);
					foreach(string rowIndex in identifiers.SelectedIdentifiers)
					{
						// Here the selected identifier is passed straight to GroupService.Get as
						// the group id, without the DataKeys lookup used for the primary column.
						Group groupEntry = GroupService.Get(int.Parse(rowIndex), groupLoadSpan);
						// The Contains check keeps a group the customer already has from being
						// added twice.
						if(!customerEntry.Groups.Contains(groupEntry))
						{
							customerEntry.Groups.Add(groupEntry);
						}
					}
					try
					{
						if(primaryGroup != null)
						{
							customerEntry.PrimaryGroup = primaryGroup;
							if(!customerEntry.Groups.Contains(primaryGroup))
							{
								customerEntry.Groups.Add(primaryGroup);
							}
						}
						CustomerService.Save(customerEntry);
					}
					catch(Exception ex)
					{
						// Backslashes are escaped first so the backslashes added for quotes and
						// line breaks are not doubled; "it's" becomes "it\'s" inside the alert
						// string.
						string error = ex.Message.Replace(@"\",@"\\").Replace("'",@"\'").Replace("\r",@"\r").Replace("\n",@"\n");
						string closeWindowJS = @"<script type=""text/javascript"" language='javascript'>alert('"+error+@"');</script>";
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", closeWindowJS);
					}
				}
				string closeWindow = @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>";
				// Uses the same key as the error alert, and a block already registered under a
				// type and key is not registered again. After a failure the completion call is
				// therefore not emitted, and only the first alert reaches the page.
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", closeWindow);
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
			this.btnConfirmAdd.Click += new System.EventHandler(this.btnConfirmAdd_Click);  
		}
		#endregion
	}
}
