/*
 * Removes chosen customer groups from each company selected for the dialog, and optionally from
 * that company's customers. Page_Load checks the edit role, binds all customer groups to the grid
 * and carries the company identifiers across postbacks in a hidden field. On confirm,
 * PerformRemoveGroup loads each company and group, clears memberships and primary-group links,
 * saves the changed customers and then the company, and tells the client script the action is
 * done.
 */
namespace Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Fenvolia.Web.UI.WebControls;

	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
	using Fenvolia.cSupport.Entities.Collections;
	using Proxy = Fenvolia.cSupport.Data.Proxy;
    using global::mivaTix.Framework.Web;

	/// <summary>
	/// Summary description for RemoveGroup.
	/// </summary>
	public class RemoveGroup : ActionPageBase
	{
		protected FenvoliaDataGrid viwCompanyGroups;
		protected System.Web.UI.WebControls.Button btnConfirmRemove;
		protected HtmlInputHidden txtUnprocessedIdentifiers;
		/// <summary>
		/// When checked, each removed group is also taken off the company's customers who belong to
		/// it, not only off the company.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox cboRemoveCustomers;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// DenyPermission redirects with endResponse true, so the rest of the load does not run
			// for a rep without Customer_Edit.
			if(!Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit) )
			{
				DenyPermission();
			}
			
			GroupLoadSpan load = new GroupLoadSpan(false);
			load.Name.Load = true;
			load.CustomerMembers.Load = true;

			viwCompanyGroups.RowClick= "openCustomerGroups";

			// Get all customer groups
			viwCompanyGroups.DataSource = GroupCollectionService.GetCustomerGroups(load);
			viwCompanyGroups.DataBind();
			
			// On the first request the hidden field is empty and gets the identifiers, e.g.
			// "12,40". On the confirm postback it is split back into the array, so the chosen
			// companies survive the click.
			if (txtUnprocessedIdentifiers.Value.Length > 0)
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			else
				txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
		}

		private void DenyPermission()
		{
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}

		private void btnConfirmRemove_Click(object sender, System.EventArgs e)
		{
			PerformRemoveGroup();
		}

		private void PerformRemoveGroup()
		{
			if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				try
				{
					//get the group ids that need to removed
					RowSelectorColumn selectedGroups = Fenvolia.Web.UI.WebControls.RowSelectorColumn.FindColumn(viwCompanyGroups);
					Group group = null;

					GroupLoadSpan groupLoad = new GroupLoadSpan(false);
					groupLoad.GroupType.Load = true;

					CompanyLoadSpan cLoad = new CompanyLoadSpan(false);
					cLoad.Groups.Load = true;
					cLoad.PrimaryGroup.Load = true;

					Company company = null;

					CustomerLoadSpan customerLoad = new CustomerLoadSpan(false);
					customerLoad.Groups.Load = true;
					customerLoad.PrimaryGroup.Load = true;

					CustomerCollection customers = new CustomerCollection();
					// This collection is never cleared, so it spans all companies in this call and
					// its customers are saved again at each later company.
					CustomerCollection removedCustomers = new CustomerCollection();

					// The whole loop sits in one try, so an exception stops work on every company
					// after the failing one, while earlier saves stay.
					foreach (string compKey in this.SelectedIdentifiers)
					{
						company = CompanyService.Get(Int32.Parse(compKey), cLoad);
						
						foreach (string groupKey in selectedGroups.SelectedIdentifiers)
						{
							// Group ids come from the grid's selector column as strings and are
							// parsed to int.
							group = GroupService.Get(Int32.Parse(groupKey), groupLoad); // THIS IS VERY INEFFICENCY

							// remove customers from group automatically if option is checked
							if (cboRemoveCustomers.Checked)
							{
								customers = CustomerCollectionService.GetGroupMembersForCompany(group, company, customerLoad);
							
								// remove any customers that happend to be previously waiting to leave the group 
								// on a previous iteration
								// this functions more as a safeguard than anything
								foreach (Customer c in removedCustomers)
								{
									// Customers already collected are dropped from this fetched
									// list, but the current group is still removed from them
									// directly.
									if (customers.Contains(c))
										customers.Remove(c);

									if (c.Groups.Contains(group))
										c.Groups.Remove(group);

									// A cleared primary group is replaced by a new empty Group,
									// not null, here and for the company.
									if (c.PrimaryGroup == group)
										c.PrimaryGroup = new Group();
								}

								foreach (Customer cust in customers)
								{
									if (cust.Groups.Contains(group))
									{
										cust.Groups.Remove(group);
										removedCustomers.Add(cust);
									}

									if (cust.PrimaryGroup == group)
									{
										cust.PrimaryGroup = new Group();
										removedCustomers.Add(cust);
									}
								}
							}

							// ALWAYS REMOVE YOUR COMPANY'S GROUPS
							if (company.Groups.Contains(group))
							{
								company.Groups.Remove(group);
							}

							if (company.PrimaryGroup == group)
							{
								company.PrimaryGroup = new Group();
							}
						}

						// Customers are saved before their company.
						foreach (Customer cust in removedCustomers)
						{
							CustomerService.Save(cust);
						}
						CompanyService.Save(company);
					}
				}
				catch (Exception ex)
				{
					// use of a built in message box
					string alertMessage = HttpUtility.JavaScriptStringEncode(ex.Message);

					string script = @"<script type=""text/javascript"" language='javascript'>alert('" + alertMessage + "'); cSupport.ViewAction.finishDeletion();</script>";					
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", script);
				}
			}
			// Both scripts share the type and key "closeWindowJS", so after an error the catch
			// block's script is the one kept and this complete() registration is ignored.
			Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>");
		}
		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
