/*
 * Dialog page that adds the chosen companies to a set of customers and can also set one company as
 * each customer's main company. Page_Load checks the edit permission and then carries
 * SelectedIdentifiers across postbacks in a hidden field. The confirm button runs
 * PerformAddCompany. For each customer it decides whether directory synchronisation owns the main
 * company, adds the selected companies, applies the main-company rule and saves. A failed save
 * shows an alert for that customer and the loop moves on; a completion script is registered at the
 * end.
 */
namespace Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Services;
	using mivaTix.Framework.Web;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Data.Proxy.Config;

	public class AddCompany : ActionPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxCompanySelect;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected System.Web.UI.UpdatePanel UpdatePanel;
		protected System.Web.UI.WebControls.Label lblSelectCompany;
		protected System.Web.UI.WebControls.Label lblConfirmAdd;
		protected System.Web.UI.WebControls.Button btnConfirmAdd;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// With the end-response flag set to true, the redirect in DenyPermission ends the
			// request, so the rest of the handler does not run.
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
			{
				DenyPermission();
			}

			// On the first render the hidden field is empty, so the inherited identifiers are
			// written into it. On each postback it is not empty and restores them; for example,
			// "12,40" becomes ["12","40"].
			if(txtUnprocessedIdentifiers.Value.Length > 0)
			{
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			}
			else
			{
				txtUnprocessedIdentifiers.Value = String.Join(",", SelectedIdentifiers);
			}
		}

		private void DenyPermission()
		{
			this.Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}

		protected void btnConfirmAdd_Click(object sender, System.EventArgs e)
		{
			PerformAddCompany();
		}
		private void PerformAddCompany()
		{
			if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
			{
				CompanyLoadSpan clsIsInRole = new CompanyLoadSpan(false);
				clsIsInRole.Name.Load = true;
				CustomerLoadSpan clsNewCustomer = new CustomerLoadSpan(false);
				clsNewCustomer.Companies.Name.Load = true;
				clsNewCustomer.Company.Name.Load = true;
				clsNewCustomer.Source.Load = true;
				clsNewCustomer.LdapSyncSource.MappedColumns.Load = true;

				// A PrimaryCompanyIdentifier above 0 loads that company. Otherwise an unsaved
				// Company is used, and its IsNew later means "no main company chosen".
				Company primaryCompany = (this.uxCompanySelect.PrimaryCompanyIdentifier > 0) ? CompanyService.Get(this.uxCompanySelect.PrimaryCompanyIdentifier, clsIsInRole) : new Company();
				foreach (string identifier in this.SelectedIdentifiers)
				{
					// int.Parse sits outside the try below, so a non-numeric identifier ends the
					// whole method.
					Customer customer = CustomerService.Get(int.Parse(identifier), clsNewCustomer);

					// The main company must not be changed when directory synchronisation owns it:
					// always for the Active Directory and Domino directory sources, for LDAP when
					// a mapped column targets COMPANY, and for a relational database when the
					// system-wide mapping targets COMPANY.
					bool isChangable = true;
					if (customer.Source == CustomerSource.ActiveDirectory ||
						customer.Source == CustomerSource.DominoDirectory)
					{
						isChangable = false;
					}
					else if (customer.Source == CustomerSource.LDAP)
					{
						// Entries are separated by ';' and each holds comma-separated fields, of
						// which the second is compared. For example, "o,COMPANY;mail,EMAIL"
						// matches on its first entry.
						string[] rawMappedColumns = customer.LdapSyncSource.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string rawMappedColumn in rawMappedColumns)
						{
							string[] mapping = rawMappedColumn.Split(new char[] { ',' });
							if (mapping[1] == "COMPANY")
							{
								isChangable = false;
								break;
							}
						}
					}
					else if (customer.Source == CustomerSource.RelationalDB)
					{
						foreach (RdbMappedColumn rmc in SysConfig.Directory.Syncronization.RDBColumData.ColumnList.MappedColumns.MappedCols)
						{
							if (rmc.DestinationColumn == "COMPANY")
							{
								isChangable = false;
								break;
							}
						}
					}

					foreach (Company company in this.uxCompanySelect.SelectedCompanies)
					{
						Company newCompany = CompanyService.Get(company.Identifier, clsIsInRole);

						// A company is added only when Contains does not already report it, so
						// picking a company the customer has adds nothing.
						if (!customer.Companies.Contains(newCompany))
							customer.Companies.Add(newCompany);
					}
					try
					{
						// When a main company was chosen but isChangable is false, the choice is
						// ignored for this customer with no message.
						if (!primaryCompany.IsNew)
						{
							if (isChangable)
							{
								// Select that company as the new priamry company for the customer
								customer.Company = primaryCompany;
								if (!customer.Companies.Contains(primaryCompany))
									customer.Companies.Add(primaryCompany);
							}
						}
						// Check if company can be changed (company is primary or not)
						else if (isChangable && customer.Companies.Count == 1 && customer.Company.IsNew)
						{
							// Rebuilds the company from its identifier with only Name loaded,
							// rather than reusing the collection's entry.
							customer.Company = new Company(customer.Companies[0].Identifier, clsIsInRole);
						}
						CustomerService.Save(customer);
					}
					catch (Exception ex)
					{
						// Escapes backslashes first, then quotes and line breaks, so the message
						// fits inside a single-quoted alert. The loop then continues with the next
						// customer.
						string ExtractMessage4Script = ex.Message.Replace(@"\", @"\\").Replace("'", @"\'").Replace("\r", @"\r").Replace("\n", @"\n");
						string script4AssocationProblem = "alert('" + ExtractMessage4Script + "');";
						ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeWindowJS", script4AssocationProblem, true);
					}
				}
				ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeWindowJS", "cSupport.ViewAction.complete();", true);

			}
		}

	}
}
