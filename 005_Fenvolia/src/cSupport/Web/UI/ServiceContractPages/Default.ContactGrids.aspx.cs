/*
 * Handles the contact and related-record parts of the service contract page, with state shared
 * through the page's Current… collection properties. LoadCustomersCompaniesAndAssets and
 * LoadContacts fill those properties: with empty or query-string-seeded collections for a new
 * contract, or with the contract's own collections for an existing one. The two delete handlers
 * start from whatever the contact properties hold and drop the rows ticked in the internal or
 * external grid. They then store the result back, rewrite the matching hidden fields as
 * comma-separated identifiers and rebind the grid. The shared RowDataBound handler decides per row
 * whether names render as plain labels or as links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    public partial class Default : LicensedPageBase
    {
        /// <summary>
        /// Removes the ticked rows of the internal contacts grid from the three internal contact
        /// collections (customers, companies, support representatives), then refreshes the hidden
        /// fields and the grid from the result.
        /// </summary>
        protected void uxLinkButton_DeleteInternalContacts_Click(object sender, EventArgs e)
        {
            // The current contents are merged into new collections, and the removals below run
            // against these copies before they are assigned back.
            var customersToDelete = new CustomerCollection();
            customersToDelete.Merge(CurrentCustomerInternalContacts);

            var companiesToDelete = new CompanyCollection();
            companiesToDelete.Merge(CurrentCompanyInternalContacts);

            var supportRepsToDelete = new SupportRepresentativeCollection();
            supportRepsToDelete.Merge(CurrentRepInternalContacts);

            // Each selected value has the form "identifier:typecode"; for example "42:3" gives
            // contact 42 with type code 3. A value without a colon, or with a non-numeric part,
            // makes the indexing or int.Parse below throw.
            foreach (string rowSelector in uxGridView_InternalContacts.RowSelector.SelectedValues)
            {
                string[] contactInfo = rowSelector.Split(":".ToCharArray());
                int contactIdentifier = int.Parse(contactInfo[0]);
                EntityTypes entityType = (EntityTypes) int.Parse(contactInfo[1]);

                // The type code picks which of the three collections the identifier is removed
                // from. A code matching no case is skipped, and an identifier not present in its
                // collection is ignored.
                switch ((int)entityType)
                {
                    case EntityTypes.Customer:
                        // A new instance built from the identifier alone is used for both the
                        // lookup and the removal.
                        if (customersToDelete.Contains(new Customer(contactIdentifier)))
                            customersToDelete.Remove(new Customer(contactIdentifier));
                        break;
                    case EntityTypes.Company:
                        if (companiesToDelete.Contains(new Company(contactIdentifier)))
                            companiesToDelete.Remove(new Company(contactIdentifier));
                        break;
                    case EntityTypes.SupportRepresentative:
                        if (supportRepsToDelete.Contains(new SupportRepresentative(contactIdentifier)))
                            supportRepsToDelete.Remove(new SupportRepresentative(contactIdentifier));
                        break;

                }
            }

            CurrentCustomerInternalContacts = customersToDelete;
            CurrentCompanyInternalContacts = companiesToDelete;
            CurrentRepInternalContacts = supportRepsToDelete;

            // Each hidden field is cleared first so the loop rebuilds it instead of appending to
            // the old text; customers 5 and 9 give "5,9," with a trailing comma, and an empty
            // collection gives "".
            uxHiddenField_CurrentCustomerInternalContacts.Value = "";
            foreach (Customer customerInternal in CurrentCustomerInternalContacts)
                uxHiddenField_CurrentCustomerInternalContacts.Value += customerInternal.Identifier + ",";

            uxHiddenField_CurrentCompanyInternalContacts.Value = "";
            foreach (Company companyInternal in CurrentCompanyInternalContacts)
                uxHiddenField_CurrentCompanyInternalContacts.Value += companyInternal.Identifier + ",";

            uxHiddenField_CurrentRepInternalContacts.Value = "";
            foreach (SupportRepresentative supportRep in CurrentRepInternalContacts)
                uxHiddenField_CurrentRepInternalContacts.Value += supportRep.Identifier + ",";

            // Rebinding makes the grid show the reduced collections in this same request.
            uxGridView_InternalContacts.DataBind();
        }

        /// <summary>
        /// Same steps as the internal handler, applied to the external contacts grid, the three
        /// external collections and their hidden fields.
        /// </summary>
        protected void uxLinkButton_DeleteExternalContacts_Click(object sender, EventArgs e)
        {
            var customersToDelete = new CustomerCollection();
            customersToDelete.Merge(CurrentCustomerExternalContacts);

            var companiesToDelete = new CompanyCollection();
            companiesToDelete.Merge(CurrentCompanyExternalContacts);

            var supportRepsToDelete = new SupportRepresentativeCollection();
            supportRepsToDelete.Merge(CurrentRepExternalContacts);

            // Selected values use the same "identifier:typecode" format, with the same exceptions
            // on malformed input.
            foreach (string rowSelector in uxGridView_ExternalContacts.RowSelector.SelectedValues)
            {
                string[] contactInfo = rowSelector.Split(":".ToCharArray());
                int contactIdentifier = int.Parse(contactInfo[0]);
                EntityTypes entityType = (EntityTypes)int.Parse(contactInfo[1]);

                switch ((int)entityType)
                {
                    case EntityTypes.Customer:
                        if (customersToDelete.Contains(new Customer(contactIdentifier)))
                            customersToDelete.Remove(new Customer(contactIdentifier));
                        break;
                    case EntityTypes.Company:
                        if (companiesToDelete.Contains(new Company(contactIdentifier)))
                            companiesToDelete.Remove(new Company(contactIdentifier));
                        break;
                    case EntityTypes.SupportRepresentative:
                        if (supportRepsToDelete.Contains(new SupportRepresentative(contactIdentifier)))
                            supportRepsToDelete.Remove(new SupportRepresentative(contactIdentifier));
                        break;
                }
            }

            CurrentCustomerExternalContacts = customersToDelete;
            CurrentCompanyExternalContacts = companiesToDelete;
            CurrentRepExternalContacts = supportRepsToDelete;

            // Rebuilt from scratch as comma-separated identifiers with a trailing comma, matching
            // the internal fields.
            uxHiddenField_CurrentCustomerExternalContacts.Value = "";
            foreach (Customer customerExternal in CurrentCustomerExternalContacts)
                uxHiddenField_CurrentCustomerExternalContacts.Value += customerExternal.Identifier + ",";

            uxHiddenField_CurrentCompanyExternalContacts.Value = "";
            foreach (Company companyExternal in CurrentCompanyExternalContacts)
                uxHiddenField_CurrentCompanyExternalContacts.Value += companyExternal.Identifier + ",";

            uxHiddenField_CurrentRepExternalContacts.Value = "";
            foreach (SupportRepresentative supportRep in CurrentRepExternalContacts)
                uxHiddenField_CurrentRepExternalContacts.Value += supportRep.Identifier + ",";

            uxGridView_ExternalContacts.DataBind();
        }

        /// <summary>
        /// Shared row formatter for the contact grids; it reads the sender as a GridView, so it
        /// must be wired only to GridView controls whose DataKeyNames include ContactInfo and
        /// CompanyIdentifier.
        /// </summary>
        protected void uxGridView_Contacts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data keys for their index, so only data rows
            // are processed.
            if (e.Row.RowType != DataControlRowType.DataRow) return;

            // ContactInfo uses the same "identifier:typecode" form as the row selector values, so
            // it is split and parsed the same way.
            string contactInfo = (sender as GridView).DataKeys[e.Row.RowIndex]["ContactInfo"].ToString();
            string[] contactInfoToken = contactInfo.Split(":".ToCharArray());
            int contactIdentifier = int.Parse(contactInfoToken[0]);
            EntityTypes entityType = (EntityTypes)int.Parse(contactInfoToken[1]);
            // The direct cast unboxes, so the CompanyIdentifier key must hold an int; any other
            // boxed type throws here.
            int companyIdentifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["CompanyIdentifier"];

            // Rows whose contact and company identifiers are both zero or negative keep the
            // visibility set in the markup.
            if (contactIdentifier > 0 || companyIdentifier > 0)
            {
                var label_Name = (Label)e.Row.FindControl("uxLabel_Name");
                var hyperlink_Name = (HyperLink)e.Row.FindControl("uxHyperLink_Name");
                var label_CompanyName = (Label)e.Row.FindControl("uxLabel_CompanyName");
                var link_CompanyName = (HyperLink)e.Row.FindControl("uxHyperLink_CompanyName");

                // Type codes with no case leave the row's controls unchanged.
                switch ((int)entityType)
                {
                    // Customer and company rows show both name and company as links; the name link
                    // uses the contact identifier and the company link uses the company
                    // identifier.
                    case EntityTypes.Customer:
                    case EntityTypes.Company:
                        label_Name.Visible = false;
                        hyperlink_Name.Visible = true;
                        hyperlink_Name.NavigateUrl = string.Format("~/Customer/Default.aspx?ID={0}", contactIdentifier);
                        label_CompanyName.Visible = false;
                        link_CompanyName.Visible = true;
                        link_CompanyName.NavigateUrl = string.Format("~/Company/Default.aspx?ID={0}", companyIdentifier);
                        break;
                    // Support representative rows show the name as plain text and hide both
                    // company controls.
                    case EntityTypes.SupportRepresentative:
                        label_Name.Visible = true;
                        hyperlink_Name.Visible = false;
                        label_CompanyName.Visible = false;
                        link_CompanyName.Visible = false;

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets CurrentCustomers, CurrentCompanies and CurrentAssets. For a new contract each
        /// starts empty and gets at most one record, taken from the CustomerID, CompanyID or
        /// AssetID query value on the first request only; on a postback the property is set to an
        /// empty collection. For an existing contract each is taken from the contract.
        /// </summary>
        void LoadCustomersCompaniesAndAssets()
        {
            if (CurrentServiceContract.IsNew)
            {
                var customers = new CustomerCollection();
                if (!Page.IsPostBack)
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["CustomerID"]))
                    {
                        // The load span marks the fields to load with the customer: display name,
                        // email, company name and phone.
                        var customerLoadSpan = new CustomerLoadSpan();
                        customerLoadSpan.DisplayName.Load = true;
                        customerLoadSpan.EmailAddress.Load = true;
                        customerLoadSpan.Company.Name.Load = true;
                        customerLoadSpan.Phone.Load = true;
                        // Int32.Parse throws if the CustomerID query value is not a whole number.
                        customers.Add(new Customer(Int32.Parse(Request.QueryString["CustomerID"]), customerLoadSpan));
                    }
                }
                CurrentCustomers = customers;
            }
            else
            {
                CurrentCustomers = CurrentServiceContract.Customers;
            }

            if (CurrentServiceContract.IsNew)
            {
                var companies = new CompanyCollection();
                if (!Page.IsPostBack)
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["CompanyID"]))
                    {
                        // Company records are loaded with name, phone and the primary contact's
                        // display name and email.
                        var companyLoadSpan = new CompanyLoadSpan();
                        companyLoadSpan.Name.Load = true;
                        companyLoadSpan.Phone.Load = true;
                        companyLoadSpan.PrimaryContact.DisplayName.Load = true;
                        companyLoadSpan.PrimaryContact.EmailAddress.Load = true;
                        companies.Add(new Company(Int32.Parse(Request.QueryString["CompanyID"]), companyLoadSpan));
                    }
                }
                CurrentCompanies = companies;
            }
            else
            {
                CurrentCompanies = CurrentServiceContract.Companies;
            }

            // With assets disabled in configuration, CurrentAssets is still set, to an empty
            // collection, so every path leaves the property assigned.
            if (SysConfig.Asset.Enabled)
            {
                if (CurrentServiceContract.IsNew)
                {
                    var assets = new AssetCollection();
                    if (!Page.IsPostBack)
                    {
                        if (!String.IsNullOrEmpty(Request.QueryString["AssetID"]))
                        {
                            // Asset records are loaded with name, serial number, tag number and
                            // type.
                            var assetLoadSpan = new AssetLoadSpan();
                            assetLoadSpan.Name.Load = true;
                            assetLoadSpan.SerialNumber.Load = true;
                            assetLoadSpan.TagNumber.Load = true;
                            assetLoadSpan.Type.Type.Load = true;
                            assets.Add(new Asset(Int32.Parse(Request.QueryString["AssetID"]), assetLoadSpan));
                        }
                    }
                    CurrentAssets = assets;
                }
                else
                {
                    CurrentAssets = CurrentServiceContract.Assets;
                }
            }
            else
            {
                CurrentAssets = new AssetCollection();
            }
        }

        /// <summary>
        /// Sets all six contact collections that the delete handlers start from: empty for a new
        /// contract, or the contract's internal and external customer, company and support
        /// representative contacts otherwise.
        /// </summary>
        void LoadContacts()
        {
            if (CurrentServiceContract.IsNew)
            {
                CurrentCustomerInternalContacts = new CustomerCollection();
                CurrentCustomerExternalContacts = new CustomerCollection();
                CurrentCompanyInternalContacts = new CompanyCollection();
                CurrentCompanyExternalContacts = new CompanyCollection();
                CurrentRepInternalContacts = new SupportRepresentativeCollection();
                CurrentRepExternalContacts = new SupportRepresentativeCollection();
            }
            else
            {
                CurrentCustomerInternalContacts = CurrentServiceContract.CustomerInternalContacts;
                CurrentCustomerExternalContacts = CurrentServiceContract.CustomerExternalContacts;
                CurrentCompanyInternalContacts = CurrentServiceContract.CompanyInternalContacts;
                CurrentCompanyExternalContacts = CurrentServiceContract.CompanyExternalContacts;
                CurrentRepInternalContacts = CurrentServiceContract.SupportRepresentativeInternalContacts;
                CurrentRepExternalContacts = CurrentServiceContract.SupportRepresentativeExternalContacts;
            }
        }
    }
}
