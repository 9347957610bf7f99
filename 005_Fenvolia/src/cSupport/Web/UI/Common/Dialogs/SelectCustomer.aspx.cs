/*
 * Lets a user pick an existing customer or enter a new one, returning the result through hidden
 * fields and client script. The first load reads the query string to set the source, the prompt
 * flag, whether the search/add toggle shows, and an optional company preload. Later requests also
 * re-read the initiatedFrom, noNewCustomer and config options. The radio buttons switch between
 * the search list and the entry form. Saving a new customer either fires the client finish script
 * or, on a duplicate, falls back to a search by email.
 */
#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using mivaTix.Framework.Web;
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Exceptions;

#endregion Using Directives

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public class SelectCustomer : LicensedPageBase
    {
        protected HtmlForm frmSelectCustomer;
        protected HtmlTableRow uxtr_ViewSelection;
        protected RadioButton rdoSearchExistingCustomers;
        protected RadioButton rdoAddNewCustomer;
        protected HtmlTableRow uxtr_CustomerList;
        protected CustomerSelect uxCustomerSelect;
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
        protected HtmlTableRow trOKCancelButtons;
        protected HtmlInputButton btnOK;
        protected HtmlInputHidden txtCustomerID;
        protected HiddenField txtCompanyID;
        protected HtmlInputHidden txtSource;
        protected HtmlInputHidden boolPromptedScreen;
        protected HiddenField uxHiddenField_Finish;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // Only users with the Customer_View role see the choice between searching and
                // adding. The checks further down can still hide it.
                uxtr_ViewSelection.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);

                if (Request.QueryString["source"] != null)
                {
                    // The source value is kept in a hidden field so client script can tell where
                    // the dialog was opened from. Only "incident" and "change" are handled here,
                    // and "config" is handled further down.
                    if (Request.QueryString["source"].Equals("incident"))
                    {
                        txtSource.Value = "incident";
                    }
                    else if (Request.QueryString["source"].Equals("change"))
                    {
                        uxtr_ViewSelection.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
                        txtSource.Value = "change";
                    }
                }

                // The dialog always opens in search mode. The OK button and the entry form only
                // appear once "add new" is chosen.
                btnOK.Visible = false;
                uxtr_AddNewCustomer.Visible = false;

                if (Request.QueryString["prompt"] != null && Request.QueryString["prompt"].Equals("true"))
                {
                    boolPromptedScreen.Value = "true";
                }
                else
                {
                    boolPromptedScreen.Value = "false";
                }
                // A CompanyID preloads the search with that company's name and fills the
                // new-customer company fields, in place of the focus script. A non-numeric id
                // throws.
                if (Request.QueryString["CompanyID"] != null)
                {
                    CompanyLoadSpan LSCompany = new CompanyLoadSpan(false);
                    LSCompany.Name.Load = true;
                    Company Company = CompanyService.Get(int.Parse(Request.QueryString["CompanyID"]), LSCompany);
                    // Runs the search against the loaded company's name, so the list opens already
                    // filtered to that company's customers.
                    uxCustomerSelect.PerformSearch("Company.Name", "4", Company.Name);
                    txtCompanyID.Value = Company.Identifier.ToString();
                    txtCustomerCompany.Text = Company.Name;
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(
                        GetType(), "focus", "handleLoad();", true);
                }
            }
            // These checks run on postbacks too, so an initiatedFrom or noNewCustomer request
            // keeps the toggle hidden after the first load. The config branch re-sets the finish
            // handler and source each time.
            if (Request.QueryString["initiatedFrom"] != null)
            {
                if (Request.QueryString["initiatedFrom"].Equals("correspondenceTemplate"))
                {
                    uxHiddenField_Finish.Value = "SelectCustomerForCorrespondenceTemplate";
                    uxtr_ViewSelection.Visible = false;
                }
            }
            else
            {
                if (Request.QueryString["noNewCustomer"] != null)
                {
                    uxtr_ViewSelection.Visible = false;
                }
                else if (Request.QueryString["source"] != null && Request.QueryString["source"].Equals("config"))
                {
                    uxHiddenField_Finish.Value = "returnCustomerToConfig";
                    txtSource.Value = "config";
                }
            }
        }

        /// <summary>
        /// Shared handler for both radio buttons. AutoPostBack would be needed for it to fire as
        /// soon as the choice changes.
        /// </summary>
        protected void ViewSelection_CheckedChanged(object sender, EventArgs e)
        {
            DisplayCurrentViewSelection();
        }
        /// <summary>
        /// Entries that are empty or only whitespace in first name, last name or email stop the
        /// save with a client alert. Other fields may be blank.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (txtCustomerFirstName.Text.Trim().Length == 0 || txtCustomerLastName.Text.Trim().Length == 0
                || txtCustomerEmail.Text.Trim().Length == 0)
            {
                Page.ClientScript.RegisterStartupScript(
                    GetType(),
                    "ValidateCustomerJS",
                    "<script type=\"text/javascript\" language=\"JavaScript\">alert('The First Name, Last Name, and Email fields are required.');</script>");
                return;
            }
            // New customers entered here are marked as direct entries, approved for EUD access,
            // and given a fresh Guid.
            Customer customer = new Customer();
            customer.FirstName = txtCustomerFirstName.Text;
            customer.LastName = txtCustomerLastName.Text;
            customer.CustomerID = txtCustomerNumber.Text;
            customer.Phone = txtCustomerPhone.Text;
            customer.EmailAddress = txtCustomerEmail.Text;
            customer.Location = txtCustomerLocation.Text;
            customer.Department = txtCustomerDepartment.Text;
            customer.ApprovedToAccessEUD = true;
            customer.Guid = Guid.NewGuid();
            customer.Source = CustomerSource.DirectEntry;

            // A company chosen in the dialog is attached by identifier, and a non-numeric value
            // makes int.Parse throw. With no company the customer is saved without one.
            if (txtCompanyID.Value.Length > 0)
            {
                CompanyLoadSpan loadCompany = new CompanyLoadSpan(false);
                loadCompany.Name.Load = true;
                customer.Company = new Company(int.Parse(txtCompanyID.Value), loadCompany);
            }

            try
            {
                CustomerService.Save(customer);
                // The new identifier goes into a hidden field before the finish script is
                // registered, so the client function can read it when it runs.
                txtCustomerID.Value = customer.Identifier.ToString();
                Page.ClientScript.RegisterStartupScript(
                       GetType(),
                       "finishNewCustomerJS",
                       "<script language=\"JavaScript\">finishNewCustomerEntry();</script>");
            }
            catch (DuplicateEntryException)
            {
                uxCustomerSelect.PerformSearch("EmailAddress", "4", txtCustomerEmail.Text.Trim());
                rdoSearchExistingCustomers.Checked = true;
                rdoAddNewCustomer.Checked = false;
                uxtr_CustomerList.Visible = true;
                uxtr_AddNewCustomer.Visible = false;
                btnOK.Visible = false;
                Page.ClientScript.RegisterStartupScript(
                            GetType(), "useExistingCustomerJS",
                            "<script language=\"JavaScript\">alert('A customer with the same first name, last name, and email address already exists.');</script>");
            }
        }

        /// <summary>
        /// Keeps the three pieces in step: the add view shows the form and OK button, and the
        /// search view shows only the list.
        /// </summary>
        private void DisplayCurrentViewSelection()
        {
            if (rdoAddNewCustomer.Checked)
            {
                uxtr_CustomerList.Visible = false;
                uxtr_AddNewCustomer.Visible = true;
                btnOK.Visible = true;
            }
            else
            {
                uxtr_AddNewCustomer.Visible = false;
                uxtr_CustomerList.Visible = true;
                btnOK.Visible = false;
            }
        }

        /// <summary>
        /// Fills in the company name when the hidden company id changes. Any failure, such as an
        /// empty or non-numeric id, is swallowed and the text is left as it was. A company that
        /// comes back as new is also ignored.
        /// </summary>
        protected void txtCompanyID_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                CompanyLoadSpan ls = new CompanyLoadSpan(false);
                ls.Name.Load = true;
                Company Company = CompanyService.Get(int.Parse(txtCompanyID.Value), ls);

                if (!Company.IsNew)
                {
                    txtCustomerCompany.Text = Company.Name;
                }
            }
            catch { }
        }
    }
}
