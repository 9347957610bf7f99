/*
 * A dialog that lets a support user pick an existing customer or enter a new one, then choose a
 * service catalog and entry, and finally raises CustomerSelectionCompleted with the result.
 * ShowCustomerSelectDialog writes its arguments into hidden fields so that Source, PromptedScreen,
 * Company, InitiatedFrom and NoNewCustomer survive postbacks. It then sets which rows are visible
 * and registers startup script that opens the client dialog. btnOK_Click saves a new customer and
 * puts its identifier in txtCustomerID, and uxButton_AdvanceToServiceCatalogSelection_Click passes
 * that identifier to the nested ServiceCatalogSelect. uxButton_Ok_Click closes the dialog and
 * builds the event arguments from txtCustomerID and the "catalog:entry" pair in
 * uxHiddenField_ServiceCatalogID.
 */
using System;

using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class SelectCustomerDialog : System.Web.UI.UserControl
    {
        #region Properties

        /// <summary>
        /// Kept in a hidden input so it survives postbacks; ShowCustomerSelectDialog compares it
        /// with "change", "config" and "serviceCatalog".
        /// </summary>
        public string Source
        {
            get { return txtSource.Value; }
            set { txtSource.Value = value; }
        }

        public bool PromptedScreen
        {
            get
            {
                // An empty hidden value, as on first render, reads as false; any text other than a
                // bool.Parse-readable value makes the getter throw.
                if (string.IsNullOrEmpty(boolPromptedScreen.Value))
                    return false;

                return bool.Parse(boolPromptedScreen.Value);
            }

            // Stored as "True" or "False" through bool.ToString, which bool.Parse reads back.
            set { boolPromptedScreen.Value = value.ToString(); }
        }

        public Company Company
        {
            get
            {
                // An empty or "0" id yields a new, unsaved Company, so callers can test IsNew; a
                // non-numeric id throws from int.Parse. Each read queries CompanyService again,
                // because nothing is cached.
                if (string.IsNullOrEmpty(txtCompanyID.Value) || int.Parse(this.txtCompanyID.Value) == 0)
                {
                    return new Company();
                }

                // The span starts with loading turned off and enables only Name, so only the
                // company name comes back.
                CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                loadSpan.Name.Load = true;

                return CompanyService.Get(int.Parse(txtCompanyID.Value), loadSpan);
            }
            set
            {
                // Only the identifier is kept, and the getter reloads the company from it.
                txtCompanyID.Value = value.Identifier.ToString();
            }
        }

        public string InitiatedFrom
        {
            get { return uxHiddenField_InitiatedFrom.Value; }
            set { uxHiddenField_InitiatedFrom.Value = value; }
        }

        /// <summary>
        /// Follows the same empty-means-false parsing as PromptedScreen.
        /// </summary>
        public bool NoNewCustomer
        {
            get
            {
                if (string.IsNullOrEmpty(uxHiddenField_NoNewCustomer.Value))
                    return false;

                return bool.Parse(this.uxHiddenField_NoNewCustomer.Value);
            }

            set { uxHiddenField_NoNewCustomer.Value = value.ToString(); }
        }

        #endregion

        #region Events

        public class SelectCustomerDialogEventArgs : EventArgs
        {
            private Customer _customer;
            private ServiceCatalog _serviceCatalog;
            private ServiceCatalogEntry _serviceCatalogEntry;

            /// <summary>
            /// idCombo must be "catalogId:entryId"; for example, "12:0" gives catalog 12 and entry
            /// 0. A value without a colon throws IndexOutOfRangeException, and a non-number throws
            /// FormatException. All three objects are built from identifiers only.
            /// </summary>
            public SelectCustomerDialogEventArgs(int customerId, string idCombo)
            {
                _customer = new Customer(customerId);

                string[] ids = idCombo.Split(":".ToCharArray());
                _serviceCatalog = new ServiceCatalog(int.Parse(ids[0]));
                _serviceCatalogEntry = new ServiceCatalogEntry(int.Parse(ids[1]));
            }

            public Customer Customer
            {
                get { return _customer; }
            }

            public ServiceCatalog ServiceCatalog
            {
                get { return _serviceCatalog; }
            }

            public ServiceCatalogEntry ServiceCatalogEntry
            {
                get { return _serviceCatalogEntry; }
            }
        }

        public delegate void SelectCustomerDialogHandler(object sender, SelectCustomerDialogEventArgs e);

        public event SelectCustomerDialogHandler CustomerSelectionCompleted;
        /// <summary>
        /// The null check lets the control run when nobody has subscribed to the event.
        /// </summary>
        protected void OnSelectionCompleted(SelectCustomerDialogEventArgs e)
        {
            if (CustomerSelectionCompleted != null)
            {
                CustomerSelectionCompleted(this, e);
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The key is shared across instances, so the script include is registered once per
            // page even when the control appears several times.
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("SelectCustomerDialogJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("SelectCustomerDialogJavascript", this.ResolveClientUrl("SelectCustomerDialog.ascx.js"));
            }
        }

        protected void uxButton_ShowDialog_Click(object sender, EventArgs e)
        {
            // Reopens the dialog with the values already held in the hidden fields from an earlier
            // call.
            this.ShowCustomerSelectDialog(Source, PromptedScreen, Company, InitiatedFrom, NoNewCustomer);
        }

        /// <summary>
        /// This function is used to show the customer select dialog.  
        /// </summary>
        public void ShowCustomerSelectDialog(string source, bool prompt, Company company, string initiatedFrom, bool noNewCustomer)
        {
            // The setters run first, so the checks below read the values back from the hidden
            // fields; Company is reloaded from its id.
            Source = source;
            PromptedScreen = prompt;
            Company = company;
            InitiatedFrom = initiatedFrom;
            NoNewCustomer = noNewCustomer;
            // Shows the customer step and hides the catalog step, resetting any step left from an
            // earlier use.
            uxPlaceHolder_SelectCustomer.Visible = true;
            uxPlaceHolder_SelectServiceCatalog.Visible = false;

            // The view-selection row, which switches between search and add-new, shows only for
            // reps in the Customer_View role.
            uxtr_ViewSelection.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);

            if (Source == "change")
            {
                uxtr_ViewSelection.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
            }

            // The dialog always opens in search mode, with the add-new form and its OK/Cancel row
            // hidden.
            trOKCancelButtons.Visible = false;
            uxtr_AddNewCustomer.Visible = false;

            // With an existing company, the company-name search runs in place of the focus script.
            if (!Company.IsNew)
            {
                this.uxCustomerSelect.PerformSearch("Company.Name", "4", Company.Name);
                this.txtCustomerCompany.Text = company.Name;
            }
            else
            {
                // With no company, the startup script calls the client handleLoad function under
                // the key "focus".
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "focus", "handleLoad();", true);
            }

            // Hide the view selection row if the dialog was initiated from a correspondence template.
            if (InitiatedFrom == "correspondenceTemplate")
            {
                // uxHiddenField_Finish records the completion path, and the Source checks below
                // run later. For example, with InitiatedFrom "correspondenceTemplate" and Source
                // "config", the final value is "returnCustomerToConfig".
                uxHiddenField_Finish.Value = "SelectCustomerForCorrespondenceTemplate";
                uxtr_ViewSelection.Visible = false;
            }

            if (NoNewCustomer)
            {
                // Hiding the row stops the user from switching to the add-new form.
                uxtr_ViewSelection.Visible = false;
            }

            if (Source == "config")
            {
                uxHiddenField_Finish.Value = "returnCustomerToConfig";
            }
            else if (Source == "serviceCatalog")
            {
                // Allow me to return the customer back to the service catalog select dialog.
                uxHiddenField_Finish.Value = "returnCustomerForServiceCatalog";
            }

            // Opens the client dialog by its ClientID. The update panel refresh after it sends the
            // changed row visibility in the partial postback.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "showSelectCustomerDialog", string.Format("FenvoliaDialog.open('{0}');", this.uxFenvoliaDialog_SelectCustomer.ClientID), true);
            this.uxUpdatePanel_Details.Update();
        }

        protected void ViewSelection_CheckedChanged(object sender, EventArgs e)
        {
            // Fired by the search/add-new radio buttons to swap the visible rows.
            this.DisplayCurrentViewSelection();
        }

        // Add a new customer to the database
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // First name, last name and email must each be non-blank after trimming; otherwise an
            // alert is registered and nothing is saved.
            if (this.txtCustomerFirstName.Text.Trim().Length == 0 ||
                this.txtCustomerLastName.Text.Trim().Length == 0 ||
                this.txtCustomerEmail.Text.Trim().Length == 0)
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ValidateCustomerJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('The First Name, Last Name, and Email fields are required.');</script>");
                return;
            }
            else
            {
                // The other fields are optional and are stored untrimmed.
                Customer customer = new Customer();
                customer.FirstName = this.txtCustomerFirstName.Text;
                customer.LastName = this.txtCustomerLastName.Text;
                customer.CustomerID = this.txtCustomerNumber.Text;
                customer.Phone = this.txtCustomerPhone.Text;
                customer.EmailAddress = this.txtCustomerEmail.Text;
                customer.Location = this.txtCustomerLocation.Text;
                customer.Department = this.txtCustomerDepartment.Text;

                // A directly entered customer is marked approved, given a fresh Guid and tagged
                // with source DirectEntry.
                customer.ApprovedToAccessEUD = true;

                customer.Guid = Guid.NewGuid();
                customer.Source = CustomerSource.DirectEntry;

                // Any non-empty company id, including "0", is parsed and attached; an empty id
                // leaves the customer without a company.
                if (this.txtCompanyID.Value.Length > 0)
                {
                    CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                    loadSpan.Name.Load = true;

                    customer.Company = new Company(int.Parse(this.txtCompanyID.Value), loadSpan);
                }

                try
                {
                    CustomerService.Save(customer);

                    // The saved identifier goes into txtCustomerID, which the catalog step and the
                    // OK click both parse later.
                    this.txtCustomerID.Value = customer.Identifier.ToString();

                    Page.ClientScript.RegisterStartupScript(this.GetType(), "finishNewCustomerJS", "<script language=\"JavaScript\">finishNewCustomerEntry();</script>");
                }
                catch (System.Exception ex)
                {
                    // On a duplicate, the control searches existing customers by the entered email
                    // and switches the radios and rows back to the search view. Every other
                    // exception is rethrown with its stack intact.
                    if (ex is Fenvolia.Exceptions.DuplicateEntryException)
                    {
                        uxCustomerSelect.PerformSearch("EmailAddress",
                                                       "4",
                                                       txtCustomerEmail.Text.Trim());

                        rdoSearchExistingCustomers.Checked = true;
                        rdoAddNewCustomer.Checked = false;
                        uxtr_CustomerList.Visible = true;
                        uxtr_AddNewCustomer.Visible = false;
                        trOKCancelButtons.Visible = false;

                        Page.ClientScript.RegisterStartupScript(this.GetType(), "useExistingCustomerJS", "<script language=\"JavaScript\">alert('A customer with the same first name, last name, and email address already exists.');</script>");
                    }
                    else
                    {
                        throw;
                    }
                }

                return;
            }
        }

        private void DisplayCurrentViewSelection()
        {
            // The add-new view shows the form with its OK/Cancel row, and the search view shows
            // only the customer list.
            if (this.rdoAddNewCustomer.Checked)
            {
                uxtr_CustomerList.Visible = false;
                uxtr_AddNewCustomer.Visible = true;
                trOKCancelButtons.Visible = true;
            }
            else
            {
                uxtr_AddNewCustomer.Visible = false;
                uxtr_CustomerList.Visible = true;
                trOKCancelButtons.Visible = false;
            }
        }

        protected void txtCompanyID_ValueChanged(object sender, EventArgs e)
        {
            // Any exception, including int.Parse on an empty id, is swallowed, and the company
            // textbox keeps its old text.
            try
            {
                CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                loadSpan.Name.Load = true;

                Company selectedCompany = CompanyService.Get(int.Parse(this.txtCompanyID.Value), loadSpan);

                if (!selectedCompany.IsNew)
                {
                    // The name is filled only when the id matched a saved company.
                    this.txtCustomerCompany.Text = selectedCompany.Name;
                }


            }
            catch
            {
            }
        }

        protected void uxButton_AdvanceToServiceCatalogSelection_Click(object sender, EventArgs e)
        {
            // txtCustomerID must already hold a number, or int.Parse throws. The customer is set
            // before LoadCatalogs so that catalogs are marked against that customer's groups.
            uxPlaceHolder_SelectCustomer.Visible = false;
            uxPlaceHolder_SelectServiceCatalog.Visible = true;
            uxServiceCatalogSelect.Customer = new Fenvolia.cSupport.Entities.Customer(int.Parse(txtCustomerID.Value));
            uxServiceCatalogSelect.LoadCatalogs();

            // Retitles the open client dialog for the catalog step.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "switchTitleText",
                string.Format("FenvoliaDialog.{0}.dialog('option', 'title', 'Select Service');", uxFenvoliaDialog_SelectCustomer.ClientID), true);
        }

        protected void uxButton_Ok_Click(object sender, EventArgs e)
        {
            // The close script is registered before the event is raised. Both hidden values must
            // parse: the customer id as an int and the catalog id as "catalog:entry".
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeSelectCustomerDialog", string.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_SelectCustomer.ClientID), true);
            OnSelectionCompleted(new SelectCustomerDialogEventArgs(int.Parse(this.txtCustomerID.Value.ToString()), uxHiddenField_ServiceCatalogID.Value));
        }
    }
}
