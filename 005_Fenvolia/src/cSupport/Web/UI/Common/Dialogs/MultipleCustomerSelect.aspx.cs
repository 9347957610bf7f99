/*
 * Runs a dialog page where a rep either picks existing customers or enters a new one, and hands
 * the resulting customer identifiers back to the client through a script call to doReturn.
 * Page_Load reads the query string to preselect customers and to choose which role decides whether
 * the choice list is shown. It then shows one of the two panels according to the radio selection.
 * The OK handler either joins the picked identifiers into a comma-separated list or validates,
 * builds and saves a new customer. A change to the hidden company id fills the company text box
 * with that company's name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// Summary description for MultipleCustomerSelect.
    /// </summary>
    public class MultipleCustomerSelect : LicensedPageBase
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager;
        protected UpdatePanel UpdatePanel;
        protected RadioButtonList uxRadioButtonList_Customer;
        protected Panel uxPanel_ExistingCustomer;
        protected CustomerSelect uxCustomerSelect_AddOTN;
        protected Panel uxPanel_NewCustomer;
        protected Label uxLabel_CustomerFirstName;
        protected TextBox uxTextBox_CustomerFirstName;
        protected Label uxLabel_CustomerLastName;
        protected TextBox uxTextBox_CustomerLastName;
        protected Label uxLabel_CustomerNumber;
        protected TextBox uxTextBox_CustomerNumber;
        protected Label uxLabel_CustomerLocation;
        protected TextBox uxTextBox_CustomerLocation;
        protected Label uxLabel_CustomerDepartment;
        protected TextBox uxTextBox_CustomerDepartment;
        protected HyperLink uxHyperLink_SelectCompany;
        protected Label uxLabel_CustomerCompany;
        protected TextBox uxTextBox_CustomerCompany;
        protected Label uxLabel_CustomerPhone;
        protected TextBox uxTextBox_CustomerPhone;
        protected Label uxLabel_CustomerEmail;
        protected TextBox uxTextBox_CustomerEmail;
        protected Button uxButton_OK;
        protected Button uxButton_Cancel;
        /// <summary>
        /// Holds the "source" query value so that later requests can tell where the dialog was
        /// opened from.
        /// </summary>
        protected HtmlInputHidden uxHiddenField_Source;
        protected HiddenField uxHiddenField_CompanyId;
        protected HiddenField uxHiddenField_ServiceContractContactType;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both the null and the empty-string checks are needed, so that a missing or blank
            // parameter preselects nothing.
            if (this.Page.Request.QueryString[ "PreSelectedIDs"] != null&&this.Page.Request.QueryString[ "PreSelectedIDs"] != "")
            {
                string[] PreSelectedIDs = this.Page.Request.QueryString[ "PreSelectedIDs"].Split(',');
                foreach (string id in PreSelectedIDs)
                {
                    // Splitting "12,,40" yields "12", "", "40"; the empty entry is skipped, so two
                    // customers are preselected.
                    if (id != "")
                        uxCustomerSelect_AddOTN.PreSelectedCustomers.Add(new Customer(Int32.Parse(id)));
                }
            }

            if (this.Page.Request.QueryString[ "source"] != null)
            {
                uxHiddenField_Source.Value = this.Page.Request.QueryString[ "source"];

                // Only the "incident" source is checked against the additional-customer role; any
                // other source, or no source at all, falls back to Customer_View.
                if (uxHiddenField_Source.Value == "incident")
                {
                    uxRadioButtonList_Customer.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Additional_Customer);
                }
                else
                {
                    uxRadioButtonList_Customer.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
                }
            }
            else
            {
                uxRadioButtonList_Customer.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
            }

            // "0" selects the existing-customer panel; any other value, including an empty one
            // when nothing is selected, shows the new-customer form. The resize script is
            // registered only when the existing-customer panel is shown.
            if (uxRadioButtonList_Customer.SelectedValue == "0")
            {
                uxPanel_ExistingCustomer.Visible = true;
                uxPanel_NewCustomer.Visible = false;
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                                   "ResizeSelectCustomers", "ResizeSelectCustomers();", true);
            }
            else
            {
                uxPanel_ExistingCustomer.Visible = false;
                uxPanel_NewCustomer.Visible = true;
            }

            // The contact type is copied from the query only on the first load; on postbacks the
            // hidden field keeps whatever value was posted back.
            if (!this.Page.IsPostBack && !string.IsNullOrEmpty(Request.QueryString["ServiceContractContactType"]))
            {
                uxHiddenField_ServiceContractContactType.Value = Request.QueryString["ServiceContractContactType"];
            }
        }
        
        /// <summary>
        /// Reuses the same radio value as Page_Load to decide whether to return the picked
        /// customers or to create a new one.
        /// </summary>
        protected void uxButton_OK_Click(object sender, System.EventArgs e)
        {
            if (uxRadioButtonList_Customer.SelectedValue == "0")
            {
                StringBuilder customerIDs = new StringBuilder();
                foreach (Customer customer in uxCustomerSelect_AddOTN.SelectedCustomers)
                {
                    // Every identifier gets a trailing comma, so ids 5 and 9 build "5,9,", which
                    // TrimEnd turns into "5,9". With no selection the call becomes doReturn('').
                    customerIDs.AppendFormat("{0},", customer.Identifier.ToString());
                }

                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "doReturnFunction",
                    "doReturn('" + customerIDs.ToString().TrimEnd(',') + "');", true);
            }
            else
            {
                //added validation to require First Name, Last Name, and Email
                //before the customer is created.  this is to prevent duplicate customers 
                //being created with the same first and last name but no email

                if (uxTextBox_CustomerFirstName.Text.Trim().Length == 0 || uxTextBox_CustomerLastName.Text.Trim().Length == 0 || uxTextBox_CustomerEmail.Text.Trim().Length == 0)
                {
                    // Because the fields are trimmed, whitespace-only input counts as missing. The
                    // return stops the handler before any customer is built or saved.
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "ValidateCustomerJS", "alert('The First Name, Last Name, and Email fields are required.');", true);
                    return;
                }
                                
                    Customer customer = new Customer();
                    customer.FirstName = uxTextBox_CustomerFirstName.Text;
                    customer.LastName = uxTextBox_CustomerLastName.Text;
                    customer.CustomerID = uxTextBox_CustomerNumber.Text;
                    customer.Phone = uxTextBox_CustomerPhone.Text;
                    customer.EmailAddress = uxTextBox_CustomerEmail.Text;
                    customer.Location = uxTextBox_CustomerLocation.Text;
                    customer.Department = uxTextBox_CustomerDepartment.Text;
                    // Customers created here are always approved for EUD access, given a fresh
                    // Guid and marked as direct entries.
                    customer.ApprovedToAccessEUD = true;
                    customer.Guid = Guid.NewGuid();
                    customer.Source = CustomerSource.DirectEntry;

                    // A company is attached only when the hidden field holds a value. The load
                    // span is built with false and then has Name switched on before the company is
                    // constructed from the parsed id.
                    if (uxHiddenField_CompanyId.Value.Length > 0)
                    {
                        Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan companyLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false);
                        companyLoadSpan.Name.Load = true;
                        customer.Company = new Company(Int32.Parse(uxHiddenField_CompanyId.Value), companyLoadSpan);
                    }

                    try
                    {
                        CustomerService.Save(customer);
                        // The identifier is read only after Save returns, and that value is what
                        // doReturn passes back to the opener.
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "finishNewCustomerJS", "doReturn('" + customer.Identifier.ToString() + "');", true);
                    }
                    catch (Fenvolia.Exceptions.DuplicateEntryException)
                    {
                        // Only a duplicate entry is caught. The dialog stays open with an alert,
                        // and no identifier is returned.
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "useExistingCustomerJS", "alert('A customer with the same first name, last name, and email address already exists.');", true);
                    }
                    
            }
        }

        #region Event Handlers

        /// <summary>
        /// Looks the company up by the posted id and copies its name only when the result is not
        /// new. Any exception, such as a failed parse of an empty value, is swallowed and leaves
        /// the text box unchanged.
        /// </summary>
        protected void uxHiddenField_CompanyId_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan companyLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan(false);
                companyLoadSpan.Name.Load = true;

                Fenvolia.cSupport.Entities.Company company = CompanyService.Get(Int32.Parse(uxHiddenField_CompanyId.Value), companyLoadSpan);

                if (!company.IsNew)
                {
                    uxTextBox_CustomerCompany.Text = company.Name;
                }
            }
            catch
            {
                //do nothing
            }
        }
        #endregion
    }
}
