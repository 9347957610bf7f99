/*
 * A dialog page that links a customer to an incident, either by picking an existing customer from
 * a filtered grid or by entering and saving a new one. The incident number and an excluded
 * customer ID are read again from the query string on every request. Searches fetch the incident's
 * full eligible-customer list and then remove the rows that do not match the typed text. A new
 * customer is saved and linked inside one transaction, and its details are then handed back to the
 * opener through client script. Linking an existing customer either closes the window or shows the
 * open-incidents panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	/// <summary>
	/// Page for the dialog; the markup wires its event handlers and its protected controls by
	/// matching names.
	/// </summary>
	public class AddCustomer : LicensedPageBase
	{
		/// <summary>
		/// Shown inside a single-quoted JavaScript alert without encoding, so the text must stay
		/// free of apostrophes.
		/// </summary>
		private const string EMAIL_ADDRESS_INVALID_MSG = "The specified email address is already used by another customer.  You may select the customer from the list or enter a different email address for the new customer.";

		protected HtmlForm frmAddCustomer;
		protected ScriptManager uxScriptManager;
		protected HtmlTableRow uxtr_ViewSelection;
		protected RadioButton rdoSearchExistingCustomers;
		protected RadioButton rdoAddNewCustomer;
		protected HtmlTableRow uxtr_SearchExistingCustomer;
		protected DropDownList ddlSearchFields;
		protected DropDownList ddlSearchParams;
		protected TextBox txtSearchText;
		protected Button btnSearch;
		protected Button btnShowAll;
		protected HtmlTableRow uxtr_CustomerList;
		protected FenvoliaDataGrid viwAddExistingCustomer;
		protected HtmlTableRow uxtr_AddNewCustomer;
		protected Label lblCustomerFirstName;
		protected TextBox txtCustomerFirstName;
		protected Label lblCustomerLastName;
		protected TextBox txtCustomerLastName;
		protected Label lblCustomerNumber;
		protected TextBox txtCustomerNumber;
		protected Label lblCustomerLocation;
		protected TextBox txtCustomerLocation;
		protected Label lblCustomerDepartment;
		protected TextBox txtCustomerDepartment;
		protected HyperLink selectCompany;
		protected Label lblCustomerCompany;
		protected TextBox txtCustomerCompany;
		protected Label lblCustomerPhone;
		protected TextBox txtCustomerPhone;
		protected Label lblCustomerEmail;
		protected TextBox txtCustomerEmail;
		protected HtmlTableRow uxtr_OpenCustomerIncidentsFound;
		protected HtmlTableRow trOKCancelButtons;
		protected HtmlInputButton btnOK;
		protected HtmlInputButton btnAddAdditionalCustomer;
		protected HtmlInputButton btnSubmit;
		protected HtmlInputHidden txtCustomerID;
		protected HiddenField txtCompanyID;

		/// <summary>
		/// These fields live only for one request, so they are rebuilt from the query string and
		/// the posted controls on every load.
		/// </summary>
		private string m_strIncidentNumber;
		private int m_intCustomerIDToExclude;
		/// <summary>
		/// If the dropdown value fails to parse in PerformSearch, this keeps its prior value, which
		/// on a fresh page instance is the enum default.
		/// </summary>
		private SelectCustomerSearchOption searchParam;

		protected Label lblSearchFor;

		protected void Page_Load(Object sender, EventArgs e)
		{ 
			if (Request.QueryString["IncidentNumber"] != null)
			{ 
				m_strIncidentNumber = Request.QueryString["IncidentNumber"];
			}
			
			// int.Parse throws on a missing or non-numeric value, so both cases fall through to 0.
			try
			{
				m_intCustomerIDToExclude = int.Parse(Request.QueryString["CustomerIDToExclude"]); 
			}
			catch
			{
				m_intCustomerIDToExclude = 0;
			}

			if (Page.IsPostBack)
			{
				// The grid's child controls have IDs that start with the grid's own ID, so
				// postbacks raised from inside the grid redisplay the view and rerun the search,
				// and the grid is bound again.
				if (Request.Form[postEventSourceID].StartsWith(viwAddExistingCustomer.ID))
				{
					DisplayCurrentViewSelection();
				}
			}
			else
			{
				//New page
				//The page is about to be displayed for the very first time
				
				// Handle the scenario when we retrieve the searchField from a cookie.
				this.Page.ClientScript.RegisterStartupScript(this.GetType(), "getSearchFieldJS", "selectPreferredSearchField();", true);

				btnOK.Visible = false;
				uxtr_AddNewCustomer.Visible = false;

				// This call will display/hide the Existing Customer panel depending on 
				// whether the user can create new customers.  A user who cannot create new
				// customers must select from the list of existing customers.
				uxtr_ViewSelection.Visible = (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All));

				SetFieldFocusInUI("txtSearchText");
			}
		}

		protected void ViewSelection_CheckedChanged(Object sender, EventArgs e)
		{
			DisplayCurrentViewSelection();
		}
		
		protected void btnSearch_Click(Object sender, EventArgs e)
		{
			PerformSearch();
		}
		
		protected void btnShowAll_Click(Object sender, EventArgs e)
		{
			// The asterisk makes the text non-empty for later searches, which strip it again. With
			// StartsWith on EMAIL, for example, the filter becomes "EMAIL NOT LIKE '%' OR EMAIL IS
			// NULL", which removes only the rows with a null email.
			txtSearchText.Text = "*";
			ShowAllCustomers();
		}
		
		protected void btnSubmit_ServerClick(Object sender, EventArgs e)
		{
			Customer customer = new Customer();

			customer.FirstName = txtCustomerFirstName.Text.Trim();
			customer.LastName = txtCustomerLastName.Text.Trim();
			// CustomerID holds the typed customer number. The numeric Identifier used to link the
			// customer to the incident is read only after Save.
			customer.CustomerID = txtCustomerNumber.Text.Trim();
			customer.Phone = txtCustomerPhone.Text.Trim();
			customer.EmailAddress = txtCustomerEmail.Text.Trim();
			customer.Location = txtCustomerLocation.Text.Trim();
			customer.Department = txtCustomerDepartment.Text.Trim();
			customer.ApprovedToAccessEUD = true;
			customer.Guid = Guid.NewGuid();
			customer.Source = CustomerSource.DirectEntry;
			
			if (txtCompanyID.Value.Length > 0)
			{
				//added line to ensure the company name is always loaded because property getter for FullNamePreferLast attempts
				//to get the company name
				CompanyLoadSpan company = new CompanyLoadSpan(false);
				company.Name.Load = true;

				customer.Company = new Company(int.Parse(txtCompanyID.Value), company);
			}

			// Save and the link to the incident are committed together, so a failure in either
			// rolls back both.
			try
			{
				TransactionManager.BeginTransaction();

				CustomerService.Save(customer);

				using (IncidentProxyService incidentProxy = new IncidentProxyService())
				{
					//Add the new customer to the current incident
					incidentProxy.AddAdditionalCustomerToIncident(m_strIncidentNumber, customer.Identifier);
				}

				//Customer insert was successfull
				TransactionManager.ActiveTransaction.Commit();

				// handleCustomerSelection in the opener takes twelve positional arguments.
				// Positions 7, 9 and 10 are sent empty, and Identifier is inserted without
				// encoding. The final true wraps the block in script tags.
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "updateCallerCountJS",
					String.Format("handleCustomerSelection('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}');self.close();",
					HttpUtility.JavaScriptStringEncode(customer.LastName),
					HttpUtility.JavaScriptStringEncode(customer.FirstName),
					HttpUtility.JavaScriptStringEncode(customer.Phone),
					HttpUtility.JavaScriptStringEncode(customer.Location),
					HttpUtility.JavaScriptStringEncode(customer.Company.Name),
					HttpUtility.JavaScriptStringEncode(customer.Department),
					HttpUtility.JavaScriptStringEncode(customer.EmailAddress),
					string.Empty,
					customer.Identifier,
					string.Empty,
					string.Empty,
					HttpUtility.JavaScriptStringEncode(customer.CustomerID)), true);
			}
			catch (DuplicateEntryException)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback();
				}

				//switch to the existing customer view and attempt to find this customer
				txtSearchText.Text = customer.EmailAddress;
				// Clearing the selection first leaves EMAIL as the only selected item. The search
				// then uses whatever match mode ddlSearchParams currently shows.
				ddlSearchFields.SelectedIndex = -1;
				ListItem selectListItem = ddlSearchFields.Items.FindByValue("EMAIL");
				selectListItem.Selected = true;
				PerformSearch();
				
				//show the existing customer controls
				rdoSearchExistingCustomers.Checked = true;
				rdoAddNewCustomer.Checked = false;
				uxtr_CustomerList.Visible = true;
				uxtr_AddNewCustomer.Visible = false;
				btnOK.Visible = false;

				Page.ClientScript.RegisterStartupScript(this.GetType(), "emailAlreadyUsedJS", "alert('" + EMAIL_ADDRESS_INVALID_MSG + "');", true);
			}
			catch (Exception ex)
			{
				// Any other failure is passed to Rollback and not rethrown, so the dialog stays
				// open with no message.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
			}
		}

		
		protected void btnAddAdditionalCustomer_OnClick(Object sender, EventArgs e)
		{
			int intCustomerID;

			try
			{
				// The hidden field is filled on the client when a row is chosen. If the value does
				// not parse, the click does nothing.
				intCustomerID = int.Parse(txtCustomerID.Value); 
			}
			catch
			{
				return;
			}

			if (m_strIncidentNumber != "")
			{
				IncidentProxyService incidentProxyService = new IncidentProxyService();

                try
                {
                    incidentProxyService.AddAdditionalCustomerToIncident(m_strIncidentNumber, intCustomerID);
                }
                finally
                {
                    incidentProxyService.Dispose();
                }

				// Runs only after the link call has returned. It decides whether the window closes
				// or the open-incidents panel is shown.
				CheckForOpenCustomerIncidents();
			}
		}


		#region -- Customer Selection/Verification --

		private void ShowAllCustomers()
		{
			CustomerProxyService customerProxy = new CustomerProxyService();

			try
			{
				// Binds the complete eligible list with no filtering, whatever is in the search
				// box.
				DataSet dsEligibleCustomers = customerProxy.GetEligibleCustomersForIncident(m_strIncidentNumber, m_intCustomerIDToExclude);
				viwAddExistingCustomer.DataSource = dsEligibleCustomers;
				viwAddExistingCustomer.DataBind();

				viwAddExistingCustomer.Visible = true;
			}
			finally
			{
				customerProxy.Dispose();
			}
		}

		private void PerformSearch()
		{
			try
			{
				// Any parse failure is swallowed, so the search runs with the previous
				// searchParam.
				searchParam = (SelectCustomerSearchOption)(int.Parse(ddlSearchParams.SelectedItem.Value.ToString()));
			}
			catch {}

			SearchCustomers(ddlSearchFields.SelectedValue, searchParam, txtSearchText.Text);

			//store the user's preffered searchField into a cookie for page reload actions
			this.Page.ClientScript.RegisterStartupScript(this.GetType(),"memorizeSearchJS", "saveSearchField();", true); 
		}

		private void SearchCustomers(string searchField, SelectCustomerSearchOption searchParam, string searchText)
		{
			CustomerProxyService customerProxy = new CustomerProxyService();

			try
			{
				// Blank or whitespace-only text hides the grid and makes no data call.
				if (searchText.Trim() == "")
				{
					viwAddExistingCustomer.Visible = false;
				}
				else
				{
					searchField = searchField.Trim();

					// Filtering happens in memory. The full eligible list is fetched, and the rows
					// that do not match are then deleted from the local table.
					DataSet dsCustomerResults = customerProxy.GetEligibleCustomersForIncident(m_strIncidentNumber, m_intCustomerIDToExclude);

					//Delete all rows from the returned dataset that DO NOT contain the searched text 
					StringBuilder strCriteria = new StringBuilder();
					strCriteria.Append(searchField);

					// The expression selects the rows to discard. For Contains on EMAIL with the
					// text ab'c, it becomes "EMAIL NOT LIKE '%ab''c%' OR EMAIL IS NULL", so only
					// rows whose email contains ab'c survive.
					switch (searchParam)
					{
						case SelectCustomerSearchOption.StartsWith :
							strCriteria.Append(" NOT LIKE '");
							// Percent signs and asterisks are wildcards in DataColumn LIKE
							// expressions and are removed. Single quotes are doubled so the text
							// stays inside the literal.
							strCriteria.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
							strCriteria.Append("%' OR ");
							break;
						case SelectCustomerSearchOption.EndsWith :
							strCriteria.Append(" NOT LIKE '%");
							strCriteria.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
							strCriteria.Append("' OR ");
							break;
						case SelectCustomerSearchOption.Contains :
							strCriteria.Append(" NOT LIKE '%");
							strCriteria.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
							strCriteria.Append("%' OR ");
							break;
						case SelectCustomerSearchOption.Is:
							strCriteria.Append(" <> '");
							strCriteria.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
							strCriteria.Append("' OR ");
							break;
						default :
							break;
					}
					
					strCriteria.Append(searchField);
					strCriteria.Append(" IS NULL");

					// Now delete all relevant rows from the table per the criteria constructed above
					DataRow[] drSearchResult = dsCustomerResults.Tables[0].Select(strCriteria.ToString());

					// Select returns a separate array, so rows can be removed from the table while
					// looping over it.
					foreach (DataRow drCurrentRow in drSearchResult)
					{
						dsCustomerResults.Tables[0].Rows.Remove(drCurrentRow);
					}

					viwAddExistingCustomer.DataSource = dsCustomerResults;
					viwAddExistingCustomer.DataBind();
					viwAddExistingCustomer.Visible = true;
				}
			}
			finally
			{
				customerProxy.Dispose();
			}
		}

		#endregion

		#region -- Utility functions --

		/// <summary>
		/// Called from both the radio change handler and grid postbacks. It makes the visible
		/// panels and the OK button match the checked radio button.
		/// </summary>
		private void DisplayCurrentViewSelection()
		{
			if (rdoAddNewCustomer.Checked)
			{
				//New Customer pannel should be loaded
				uxtr_CustomerList.Visible = false;
				uxtr_AddNewCustomer.Visible = true;
				btnOK.Visible = true;
				uxtr_SearchExistingCustomer.Visible = false;

				SetFieldFocusInUI("txtCustomerFirstName");
			}
			else
			{
				//Existing Customer pannel should be loaded
				uxtr_AddNewCustomer.Visible = false;
				uxtr_CustomerList.Visible = true;
				btnOK.Visible = false;
				uxtr_SearchExistingCustomer.Visible = true;
				
				// Rebuilds the grid from the current search box so the existing view shows results
				// after every redisplay.
				PerformSearch();
				SetFieldFocusInUI("txtSearchText");
			}
		}

		private void CheckForOpenCustomerIncidents()
		{
			int intCustomerID = 0;
			bool bolCustomerHasOpenTickets = false;

			// With the prompt feature off, the window closes straight away and no lookup is made.
			if (!SysConfig.Incident.Features.DisplayOpenTicketCustPrompt)
			{
				Response.Write("<script type=\"text/javascript\" language=\"JavaScript\">self.close();</script>");
				return;
			}
			// An empty or "0" ID skips the lookup. That counts as having no open tickets, so the
			// window closes.
			if (txtCustomerID.Value != "" && txtCustomerID.Value != "0") 
			{
				intCustomerID = int.Parse(txtCustomerID.Value); 

				IncidentProxyService incidentProxy = new IncidentProxyService();
                try
                {
                    bolCustomerHasOpenTickets = incidentProxy.DoOpenIncidentsExistForCustomer(intCustomerID);
                }
                finally
                {
                    incidentProxy.Dispose();
                }
			}
			
			viwAddExistingCustomer.Visible = false;

			// When open tickets exist, everything but the open-incidents row is hidden, including
			// the OK/Cancel row, so that notice is all the user sees.
			if (bolCustomerHasOpenTickets)
			{
				uxtr_ViewSelection.Visible = false;
				uxtr_CustomerList.Visible = false;
				uxtr_SearchExistingCustomer.Visible = false;
				uxtr_OpenCustomerIncidentsFound.Visible = true;
				trOKCancelButtons.Visible = false;
			}
			else
			{
				// Writes the script straight into the response stream instead of registering it
				// with ClientScript.
				Response.Write("<script type=\"text/javascript\" language=\"JavaScript\">self.close();</script>");
			}
		}

		private void SetFieldFocusInUI(string fieldName)
		{
			StringBuilder jsScriptForFocus = new StringBuilder();
			jsScriptForFocus.Append("<script type=\"text/javascript\" language=\"JavaScript\">$('#");
			jsScriptForFocus.Append(fieldName);
			jsScriptForFocus.Append("').focus();</script>");

			// Every call uses the same type and key, and ClientScriptManager ignores later
			// registrations under a key it already has. So the first focus request in a request
			// wins.
			Page.ClientScript.RegisterStartupScript(this.GetType(),"fieldFocusJS", jsScriptForFocus.ToString());
		}

		#endregion

		protected void txtCompanyID_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				//added line to ensure the company name is always loaded because property getter for FullNamePreferLast attempts
				//to get the company name
				CompanyLoadSpan company = new CompanyLoadSpan(false);
				company.Name.Load = true;

				// Any parse or load failure is swallowed, and the company name box is left
				// unchanged.
				Company c = CompanyService.Get(int.Parse(txtCompanyID.Value), company);
				// The name is copied only when the lookup returned an existing company.
				if (!c.IsNew)
				{
					txtCustomerCompany.Text = c.Name;
				}
			}
			catch
			{
				//do nothing
			}
		}
    }
}
