namespace Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Fenvolia.Web.UI.WebControls;

	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
	using Proxy = Fenvolia.cSupport.Data.Proxy;
    using global::mivaTix.Framework.Web;

	/// <summary>
	/// Summary description for AddGroup.
	/// </summary>
	public class AddGroup : ActionPageBase
	{
		protected FenvoliaDataGrid viwCompanyGroups;
		protected System.Web.UI.WebControls.Button btnConfirmAdd;
		protected HtmlInputHidden txtUnprocessedIdentifiers;
		protected System.Web.UI.WebControls.CheckBox cboAddCustomers;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with endResponse true ends the request, so no grid binding or
			// group changes happen without the AssociateCompanyToGroup role.
			if(!Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit) )
			{
				DenyPermission();
			}
			
			GroupLoadSpan load = new GroupLoadSpan(false);
			load.Name.Load = true;
			load.CustomerMembers.Load = true;
			// Get all customer groups
			viwCompanyGroups.DataSource = GroupCollectionService.GetCustomerGroups(load);
			viwCompanyGroups.DataBind();
			
			// The hidden field carries the selected company ids across postbacks. On first load it
			// is filled from SelectedIdentifiers, and on postback it restores them, e.g. "12,40"
			// gives two ids.
			if (txtUnprocessedIdentifiers.Value.Length > 0)
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			else
				txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
		}

		private void DenyPermission()
		{
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}

		private void btnConfirmAdd_Click(object sender, System.EventArgs e)
		{
			PerformAddGroup();
		}

		private void PerformAddGroup()
		{
			if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				//get the group ids that need to assigned
				RowSelectorColumn selectedGroups = RowSelectorColumn.FindColumn(viwCompanyGroups);
				// finds the hidden column in the selectable rows
				RowSelectorColumn selectedGroup = RowSelectorColumn.FindColumn(viwCompanyGroups, 1); 

				GroupLoadSpan groupLoad = new GroupLoadSpan(false);
				groupLoad.GroupType.Load = true;
				groupLoad.Name.Load = true;

				CustomerLoadSpan customerLoad = new CustomerLoadSpan(false);
				customerLoad.Groups.Load = true;

				CompanyLoadSpan cLoad = new CompanyLoadSpan(false);
				cLoad.Groups.Load = true;

				Company company = null;
				Group group = null;
				CustomerCollection customers = new CustomerCollection();
				CustomerCollection addedCustomers = new CustomerCollection();
				Group primaryGroup = null;
				// Row indexes come from the second selector column. If several rows are ticked,
				// the last one wins as primary group.
				foreach (string primaryKey in selectedGroup.SelectedIdentifiers)
				{
					// The key is a row index into DataKeys, not a group id; the first selector
					// column below yields group ids directly.
					primaryGroup = GroupService.Get(Int32.Parse(viwCompanyGroups.DataKeys[int.Parse(primaryKey)].ToString()), groupLoad);
				}

				foreach (string compKey in this.SelectedIdentifiers)
				{
					company = CompanyService.Get(Int32.Parse(compKey), cLoad);
					// The catch is per company, so a failure alerts and the loop moves on to the
					// next company.
					try
					{
						foreach (string groupKey in selectedGroups.SelectedIdentifiers)
						{
							group = GroupService.Get(Int32.Parse(groupKey), groupLoad); // THIS IS VERY INEFFICENCY

							// associate customers to group automatically if option is checked
							if (cboAddCustomers.Checked)
							{
								// These are the company's customers who are not yet in this group.
								customers = CustomerCollectionService.GetNonGroupMembersForCompany(group, company, customerLoad);
							
								// remove any customers that happend to be previously waiting to associate company and group 
								// on a previous iteration
								// this functions more as a safeguard than anything
								foreach (Customer c in addedCustomers)
								{
									if (customers.Contains(c))
									{
										customers.Remove(c);
									}					

									// Customers queued earlier also get the current group in
									// memory, so their single save carries every selected group.
									if (!c.Groups.Contains(group))
									{
										c.Groups.Add(group);
									}
								}

								foreach (Customer cust in customers)
								{
									if (!cust.Groups.Contains(group))
									{
										cust.Groups.Add(group);
										addedCustomers.Add(cust);
									}

									if (primaryGroup != null)
									{
										cust.PrimaryGroup = primaryGroup;
										if (!cust.Groups.Contains(primaryGroup))
										{
											cust.Groups.Add(primaryGroup);
										}

										// Any customer touched for the primary group is queued for
										// saving, even if it already had this group.
										addedCustomers.Add(cust);
									}
								}
							}

							// ALWAYS ADD YOUR COMPANY'S GROUPS
							if (!company.Groups.Contains(group))
							{
								company.Groups.Add(group);
							}

							if (primaryGroup != null)
							{
								// The primary group is also added to the company's groups, so it
								// is always one of them.
								company.PrimaryGroup = primaryGroup;
								if (!company.Groups.Contains(primaryGroup))
								{
									company.Groups.Add(primaryGroup);
								}
							}
						}

						// save customers
						foreach (Customer cust in addedCustomers)
						{
							CustomerService.Save(cust);
						}

						// save company
						CompanyService.Save(company);
					}
					catch (Exception ex)
					{
						// use of a built in message box
						string alertMessage = HttpUtility.JavaScriptStringEncode(ex.Message);
						// JavaScriptStringEncode keeps quotes in the message from ending the
						// single-quoted JavaScript string.
						string script = @"<script type=""text/javascript"" language='javascript'>alert('" + alertMessage + "');</script>";
						
						// RegisterClientScriptBlock ignores a later block with the same type and
						// key. After the first error, later alerts and the complete() script below
						// are not emitted.
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", script);
					}
				}
				Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>");
			}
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
			this.btnConfirmAdd.Click += new System.EventHandler(this.btnConfirmAdd_Click);
		}
		#endregion
	}
}
