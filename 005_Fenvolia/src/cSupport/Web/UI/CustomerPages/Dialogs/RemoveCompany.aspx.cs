/*
 * Dialog page that removes the chosen companies from a set of customers, mirroring AddCompany's
 * permission check, identifier round-trip and directory-source rule. A customer's main company is
 * removed only when synchronisation does not own it. When it is removed, the first remaining
 * company takes its place. The whole loop runs inside one try, so the first exception stops
 * processing; customers saved before it stay saved, and the alert also calls finishDeletion().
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

	public class RemoveCompany : ActionPageBase
	{
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxCompanySelect;
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm frmRemove;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected System.Web.UI.UpdatePanel UpdatePanel;
		protected System.Web.UI.WebControls.Label lblSelectCompany;
		protected System.Web.UI.WebControls.Label lblConfirmRemove;
		protected System.Web.UI.WebControls.Button btnConfirmRemove;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
			{
				DenyPermission();
			}

			// On the first render the hidden field is empty and takes the inherited identifiers.
			// On postbacks it restores them into SelectedIdentifiers.
			if (txtUnprocessedIdentifiers.Value.Length > 0)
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

		protected void btnConfirmRemove_Click(object sender, System.EventArgs e)
		{
			PerformRemoveCompany();
		}
		private void PerformRemoveCompany()
		{
			try
			{
				if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
				{
					CompanyLoadSpan clsIsInRole = new CompanyLoadSpan(false);
					clsIsInRole.Name.Load = true;
					CustomerLoadSpan clsNewCustomer = new CustomerLoadSpan(false);
					clsNewCustomer.Companies.Name.Load = true;
					clsNewCustomer.Company.Name.Load = true;
					clsNewCustomer.Source.Load = true;
					clsNewCustomer.Company.Load = true;
					clsNewCustomer.LdapSyncSource.MappedColumns.Load = true;

					
					foreach (string identifier in this.SelectedIdentifiers)
					{
						Customer customer = CustomerService.Get(int.Parse(identifier), clsNewCustomer);

						// Same rule as the add dialog: Active Directory and Domino sources always
						// own the main company; LDAP owns it when a mapped column's second field
						// is COMPANY, and a relational database when the system mapping targets
						// COMPANY.
						bool isChangable = true;
						if (customer.Source == CustomerSource.ActiveDirectory ||
							customer.Source == CustomerSource.DominoDirectory)
						{
							isChangable = false;
						}
						else if (customer.Source == CustomerSource.LDAP)
						{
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
							// The company is reloaded by identifier with only Name, then compared
							// with the customer's list and main company.
							Company companyToRemove = CompanyService.Get(company.Identifier, clsIsInRole);

							bool  wasPrimaryCompany = (customer.Company == companyToRemove);
								
							// The user can only remove companies from the list of customer's companies
																	
							if (customer.Companies.Contains(companyToRemove))
							{
								// A company that is not the main one can always be removed. The
								// main company can be removed only when isChangable is true.
								if (!wasPrimaryCompany || isChangable)
								{
									customer.Companies.Remove(companyToRemove);
									
									if (wasPrimaryCompany)
									{
										// The first remaining company becomes the main one, or a
										// Company with identifier 0 if none remain. For example,
										// with companies [A, B] and A as main, removing A makes B
										// the main company.
										customer.Company = new Company((customer.Companies.Count > 0) ? customer.Companies[0].Identifier : 0);
									}
								}
							}

						}
						CustomerService.Save(customer);
					}
					// Reached only when every customer was saved without an exception.
					ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeWindowJS", "cSupport.ViewAction.complete();", true);

				}
			}
			catch (Exception ex)
			{
				// Escapes backslashes first, then quotes and line breaks, for the single-quoted
				// alert.
				string ExtractMessage4Script = ex.Message.Replace(@"\", @"\\").Replace("'", @"\'").Replace("\r", @"\r").Replace("\n", @"\n");
				string script4AssocationProblem = "alert('" + ExtractMessage4Script + "'); finishDeletion();";
				ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeWindowJS", script4AssocationProblem, true);
			}
		}
	}
}
