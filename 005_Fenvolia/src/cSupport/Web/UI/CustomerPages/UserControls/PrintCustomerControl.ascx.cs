/*
 * Builds a read-only, printable view of one customer by filling server controls declared in the
 * matching markup. Page_Load checks the Customer_View permission, parses the customer ID supplied
 * by the base control, then runs LoadCustomerFieldValues and LoadCustomFieldValues in that order.
 * LoadCustomerFieldValues reads flat columns from a DataSet returned by a proxy service. For the
 * same ID it also loads a Customer entity through a load span, which fills related sections such
 * as groups, notification contacts, contracts, companies, vendor products, audit history and
 * assets. Sections tied to optional features are turned on only when the matching SysConfig switch
 * is set. Assets are laid out row by row by InitOptionalFields and LoadOwners, which share the
 * current asset's optional-field mask through an instance field.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;

using System.Collections.Generic;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using mivaTix.Framework.Web;
using PermissionRoleTypes = mivaTix.Framework.Web.PermissionRoleTypes;

namespace Fenvolia.cSupport.Web.UI.CustomerPages.UserControls
{
    /// <summary>
    /// Depends on the inherited SourceEntryIdentifier for the customer ID and on the Load handler
    /// wired in InitializeComponent; nothing is filled before the Load event runs.
    /// </summary>
    public class PrintCustomerControl : PrintControl
    {
        /// <summary>
        /// These Label/Literal pairs are bound by ID to the markup. Values taken from stored
        /// customer data are HTML-encoded before they reach a Literal, because a Literal in its
        /// default mode writes its Text into the page unchanged.
        /// </summary>
        protected Label lblCustomerEmail;
        protected Literal txtCustomerEmail;
        protected Label lblCustomerPhone;
        protected Literal txtCustomerPhone;
        protected Label lblCustomerFirstName;
        protected Literal txtCustomerFirstName;
        protected Label lblCustomerLastName;
        protected Literal txtCustomerLastName;
        protected Label lblCustomerID;
        protected Literal txtCustomerID;
        protected Label lblCustomerTitle;
        protected Literal txtCustomerTitle;
        protected Literal txtCustomerEUDuserName;
        protected Label lblCustomerEUDpassword;
        protected Literal txtCustomerEUDpassword;
        protected Label lblCustomerEUDuserName;
        protected Label lblCustomerFax;
        protected Literal txtCustomerFax;
        protected Label lblCustomerCellular;
        protected Literal txtCustomerCellular;
        protected Label lblAddressCity;
        protected Literal txtAddressCity;
        protected Label lblAddressState;
        protected Literal txtAddressState;
        protected Label lblAddressZipPostal;
        protected Literal txtAddressZipPostal;
        protected Label lblAddressCountry;
        protected Literal txtAddressCountry;
        protected Label lblAddress;
        protected Literal txtAddress1;
        protected Literal txtAddress2;
        protected Literal txtAddress3;
        protected Label lblCompany;
        protected Literal txtCompany;
        protected Label lblCompanyLocation;
        protected Literal txtCompanyLocation;
        protected Label lblCompanyManager;
        protected Literal txtComapnyManager;
        protected Label lblCompanyDepartment;
        protected Literal txtCompanyDepartment;
        protected Label lblMiscSLAtype;
        protected Literal txtMiscSLAtype;
        protected Label lblMiscSource;
        protected Literal txtMiscSource;
        protected Label lblMiscComments;
        protected Literal txtMiscComments;
        /// <summary>
        /// Hidden by LoadCustomFieldValues and shown again only when custom field rows exist; the
        /// rows themselves go into phCustomFields, not into this table's Rows.
        /// </summary>
        protected HtmlTable tblCustomFields;
        protected Label lblCustomerApproved;
        protected Literal txtCustomerApproved;
        protected Label lblUserName;
        protected Literal txtUserName;
        protected Label lblUserName2;
        protected Literal txtUserName2;
        protected Label lblPassword;
        protected Literal ltlCustomerApproved;
        protected Label lblCanViewCompanyIncidents;
        protected Literal ltlCanViewCompanyIncidents;
        protected Label lblCanViewDeptIncidents;
        protected Literal ltlCanViewDeptIncidents;
        protected Label lblCanViewLocIncidents;
        protected Label lblCanViewGroupIncidents;
        protected Label lblVendor;
        protected Literal ltlCanViewLocIncidents;
        protected Literal ltlCanViewGroupIncidents;
        protected Literal txtVendor;
        protected Literal ltlMembers;
        /// <summary>
        /// Turned visible only when others-to-notify is enabled; any default visibility comes from
        /// the markup.
        /// </summary>
        protected PlaceHolder OTN;
        protected PlaceHolder uxPlaceHolder_ServiceContracts;
        protected PlaceHolder uxPlaceHolder_Companies;
        protected PlaceHolder uxPlaceHolder_VendorProducts;
        /// <summary>
        /// tblCustomerOTN and tblCompanyOTN each receive customer rows first and then support
        /// representative rows, all in the same seven-cell layout.
        /// </summary>
        protected Table tblCustomerOTN;
        protected Table tblCompanyOTN;
        protected Table uxTable_ServiceContracts;
        protected Table uxTable_Companies;
        protected Table uxTable_VendorProducts;
        protected PlaceHolder phCustomFields;
        protected Literal txtAuditHistory;
        protected Label uxLabel_ApprovalCycleName;
        protected Label uxLabel_PurchasingApprovalCycleName;
        protected Label uxLabel_AssociatedConfigurationItemName;
        protected HtmlTableRow uxTableRow_Vendor;
        protected HtmlTableRow uxTableRow_EudPurchase;
        protected Label lblCanSubmitPR;
        protected Literal txtCanSubmitPR;
        protected Label lblAllowVendorSelection;
        protected Literal txtAllowVendorSelection;
        protected Label uxLabel_AllowRateEdit;
        protected Literal uxLiteral_AllowRateEdit;
        protected HtmlTableRow uxTableRow_EudCanViewServiceCost;
        protected Label lblCanViewServiceCost;
        protected Literal txtCanViewServiceCost;
        protected Label lblViewingHeader;
        protected PlaceHolder uxPlaceHolder_Assets;
        /// <summary>
        /// Filled entirely at runtime in a five-column grid: label, value, spacer, label, value,
        /// with rows for one asset after another.
        /// </summary>
        protected Table tblAsset;
        /// <summary>
        /// The asset Label and Literal fields below are not filled once. InitOptionalFields and
        /// LoadOwners assign new controls to them for every field of every asset, so after loading
        /// they refer to the controls built for the last asset.
        /// </summary>
        protected Label lblAssetName;
        protected Literal txtAssetName;
        protected Label lblAssetType;
        protected Literal txtAssetType;
        protected Label lblAssetOwner;
        protected Literal txtAssetOwner;
        protected Label lblAssetModel;
        protected Literal txtAssetModel;
        protected Label lblAssetManufacturer;
        protected Literal txtAssetManufacturer;
        protected Label lblAssetPurchaseDate;
        protected Literal txtAssetPurchaseDate;
        protected Label lblAssetTagNum;
        protected Literal txtAssetTagNum;
        protected Label lblAssetMED;
        protected Literal txtAssetMED;
        protected Label lblAssetSerNum;
        protected Literal txtAssetSerNum;
        protected Label lblAssetLocation;
        protected Literal txtAssetLocation;
        protected Label lblAssetWED;
        protected Literal txtAssetWED;
        /// <summary>
        /// Additional email addresses are split across these two literals in alternation, so the
        /// first, third and fifth addresses land in column 1 and the second and fourth in column 2.
        /// </summary>
        protected Literal txtAdditionalEmailAddressesColumn1;
        protected Literal txtAdditionalEmailAddressesColumn2;

        /// <summary>
        /// Overwritten for each asset in LoadAssetFieldValues; after the loop it holds the last
        /// asset's Guid, or stays Guid.Empty when the customer has no assets.
        /// </summary>
        private Guid m_AssetGUID = Guid.Empty;

        /// <summary>
        /// Set from the asset type of each asset in turn, so only the last asset's value remains.
        /// </summary>
        private bool m_IsPCAsset;

        /// <summary>
        /// Overwritten only when the asset type reports a nonzero custom field collection ID, so an
        /// asset whose type has zero keeps the value left by the previous asset.
        /// </summary>
        private int m_AssetTypeCollectionID;
        /// <summary>
        /// Optional-field bitmask of the asset being rendered. LoadOwners reads it, so it must be
        /// assigned before InitOptionalFields runs for that asset.
        /// </summary>
        private int m_AssetOptionalFields;

        /// <summary>
        /// Fills the customer detail form with data pertaining to the Customer with the specified ID number.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // check security
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View))
            { 
                // Response.Redirect with endResponse set to true ends processing of the request,
                // so the data loads below run only for callers holding Customer_View.
                DenyPermission();
            }

            CustomerProxyService CustomerService = new CustomerProxyService();
            int intCustomerID = 0;

            // int.Parse throws FormatException when the identifier is empty or not numeric, and
            // OverflowException when it is outside the Int32 range; neither case is caught here.
            intCustomerID = int.Parse(SourceEntryIdentifier);

            // An ID of zero means there is no customer to show, so every control keeps its markup
            // defaults.
            if (intCustomerID == 0)
                return;

            // Customer fields are loaded first and custom fields second. Each method makes its own
            // service call, and neither reads what the other fills.
            LoadCustomerFieldValues(intCustomerID);
            LoadCustomFieldValues(intCustomerID);
        }

        /// <summary>
        /// Returns true only for a non-null table with at least one row, which lets callers read
        /// Rows[0] without checking again. For example, an empty result table returns false and the
        /// caller skips its whole section.
        /// </summary>
        private bool ValidateTable(DataTable table)
        {
            if (table == null)
            {
                return false;
            }
            if (table.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines two data paths for one customer. Flat contact, address and company columns come
        /// from the proxy DataSet row. Related collections and feature flags come from the Customer
        /// entity loaded through CustomerService.Get. Both paths are used only when the DataSet's
        /// first table has a row.
        /// </summary>
        private void LoadCustomerFieldValues(int intID)
        {
            CustomerProxyService CustomerService = new CustomerProxyService();
            DataSet customerData;

            try
            {
                // The ID goes to the proxy as a string. The finally block disposes the proxy even
                // when this call throws; the exception then propagates and customerData is never
                // read.
                customerData = CustomerService.GetCustomerByID(intID.ToString());
            }
            finally
            {
                CustomerService.Dispose();
            }

            // contact information
            if (ValidateTable(customerData.Tables[0]))
            {
                // Only the first row is used, even if the query returns more than one.
                var customerRow = customerData.Tables[0].Rows[0];

                txtCustomerFirstName.Text = HttpUtility.HtmlEncode(customerRow["FNAME"].ToString());
                txtCustomerLastName.Text = HttpUtility.HtmlEncode(customerRow["LNAME"].ToString());
                txtCustomerID.Text = HttpUtility.HtmlEncode(customerRow["CUSTOMER_NUMBER"].ToString());
                txtCustomerTitle.Text = HttpUtility.HtmlEncode(customerRow["TITLE"].ToString());
                txtCustomerEmail.Text = HttpUtility.HtmlEncode(customerRow["EMAIL"].ToString());
                txtCustomerPhone.Text = HttpUtility.HtmlEncode(customerRow["PHONE"].ToString());
                txtCustomerFax.Text = HttpUtility.HtmlEncode(customerRow["FAX"].ToString());
                txtCustomerCellular.Text = HttpUtility.HtmlEncode(customerRow["CELLULAR"].ToString());
                txtUserName.Text = HttpUtility.HtmlEncode(customerRow["LOGIN"].ToString());
                txtUserName2.Text = HttpUtility.HtmlEncode(customerRow["SECONDARY_LOGIN"].ToString());
                // A fixed mask is shown; the stored password column is never read.
                txtCustomerEUDpassword.Text = "****";

                //if yes customer is approved
                if (customerRow["IS_APPROVED"].ToString() == "True")
                    ltlCustomerApproved.Text = "Yes";
                else
                    ltlCustomerApproved.Text = "No";

                if (customerRow["CAN_VIEW_COMPANY_INCIDENTS"].ToString() == "True")
                {
                    ltlCanViewCompanyIncidents.Text = "Yes";
                }
                else
                {
                    ltlCanViewCompanyIncidents.Text = "No";
                }

                if (customerRow["CAN_VIEW_DEPT_INCIDENTS"].ToString() == "True")
                {
                    ltlCanViewDeptIncidents.Text = "Yes";
                }
                else
                {
                    ltlCanViewDeptIncidents.Text = "No";
                }

                if (customerRow["CAN_VIEW_LOC_INCIDENTS"].ToString() == "True")
                {
                    ltlCanViewLocIncidents.Text = "Yes";
                }
                else
                {
                    ltlCanViewLocIncidents.Text = "No";
                }

                if (customerRow["CAN_VIEW_GROUP_INCIDENTS"].ToString() == "True")
                {
                    ltlCanViewGroupIncidents.Text = "Yes";
                }
                else
                {
                    ltlCanViewGroupIncidents.Text = "No";
                }

                // Builds the list of visible record kinds from the feature switches. For example,
                // with change management and purchasing on and assets off, the header reads
                // "Allowed to view all incidents/changes/purchases for:".
                string customerVisibilityWhatToShow = string.Format("incidents{0}{1}{2}",
                                                                    SysConfig.Global.UseChangeManagement
                                                                        ? "/changes"
                                                                        : string.Empty,
                                                                    SysConfig.Asset.Enabled
                                                                        ? "/assets"
                                                                        : string.Empty,
                                                                    SysConfig.Global.UsePurchasing
                                                                        ? "/purchases"
                                                                        : string.Empty);
                lblViewingHeader.Text = string.Format("Allowed to view all {0} for:", customerVisibilityWhatToShow);


                // The span flags each entity property this method and the asset helpers later
                // read: names of the SLA, company, groups, approval cycles and configuration item;
                // the vendor and purchasing flags; contract name, ID and type; company name, phone
                // and primary contact name; and the service-cost flag.
                var customerLoadSpan = new CustomerLoadSpan(false) { ServiceLevelAgreement = { Name = { Load = true } },
                                                              Company = { Name = { Load = true } },
                                                              Groups = { Name = { Load = true } },
                                                              ApprovalCycle = { Name = { Load = true } },
                                                              PurchasingApprovalCycle = { Name = { Load = true } },
                                                              IsVendor = { Load = true },
                                                              AllowedToSubmitPurchase = { Load = true },
                                                              AllowedToSelectVendor = { Load = true },
                                                              AllowedToEditRate = { Load = true },
                                                              ServiceContracts = { Name = { Load = true },
                                                                                 ContractID = { Load = true }, 
                                                                                 ContractType = { Load = true } },
                                                              AssociatedConfigurationItem = { Name = { Load = true } },
                                                              CanViewServiceCost = { Load = true },
                                                              Companies =  { 
                                                                             Name = { Load = true },
                                                                             Phone = { Load = true },
                                                                             PrimaryContact = { DisplayName = { Load = true } }
                                                                             }
                                                              };
                // Assets get all their own properties plus owner display names and all asset type
                // properties. InitOptionalFields and LoadAssetFieldValues read type data such as
                // OptionalFields, TrackMaintenance, TrackWarranty and IsPcAsset.
                customerLoadSpan.Assets.LoadAllProperties();
                customerLoadSpan.Assets.Owners.DisplayName.Load = true;
                customerLoadSpan.Assets.Type.LoadAllProperties();

                // The name is fully qualified because the local variable CustomerService in this
                // method would otherwise shadow the static service class of the same name.
                var customer = Fenvolia.cSupport.Services.CustomerService.Get(intID, customerLoadSpan);

                //get the company
                if (!customer.Company.IsNew)
                {
                    txtCompany.Text = HttpUtility.HtmlEncode(customer.Company.Name);
                }

                // A customer without an assigned SLA shows "Default" rather than an empty cell.
                if (!customer.ServiceLevelAgreement.IsNew)
                {
                    txtMiscSLAtype.Text = HttpUtility.HtmlEncode(customer.ServiceLevelAgreement.Name);
                }
                else
                {
                    txtMiscSLAtype.Text = "Default";
                }

                // get Approval Cycle name if enabled
                if (SysConfig.Incident.Approvals.Enabled && !customer.ApprovalCycle.IsNew)
                {
                    uxLabel_ApprovalCycleName.Text = HttpUtility.HtmlEncode(customer.ApprovalCycle.Name);
                }
                else
                {
                    uxLabel_ApprovalCycleName.Text = "None";
                }

                // get Purchasing Approval Cycle name if enabled
                if (SysConfig.Incident.Approvals.Enabled && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UsePurchasing &&
                    !customer.PurchasingApprovalCycle.IsNew)
                {
                    uxLabel_PurchasingApprovalCycleName.Text = HttpUtility.HtmlEncode(customer.PurchasingApprovalCycle.Name);
                }
                else
                {
                    uxLabel_PurchasingApprovalCycleName.Text = "None";
                }

                // get Associated Configuration Item name if enabled
                if (SysConfig.Global.UseCMDB && !customer.AssociatedConfigurationItem.IsNew)
                {
                    uxLabel_AssociatedConfigurationItemName.Text = HttpUtility.HtmlEncode(customer.AssociatedConfigurationItem.Name);
                }
                else
                {
                    uxLabel_AssociatedConfigurationItemName.Text = "None";
                }

                // Each group name is followed by a line break, including the last one. An empty
                // group collection leaves the literal's markup text unchanged.
                foreach (var item in customer.Groups)
                {
                    ltlMembers.Text += HttpUtility.HtmlEncode(item.Name) + "<br />";
                }  

                // These two spans are shared by the customer-level and company-level lookups
                // below. The customer span loads the company name because FillOTNTable prints it
                // in the last column.
                var cl = new CustomerLoadSpan(false) { FirstName = { Load = true },
                                                LastName = { Load = true },
                                                EmailAddress = { Load = true },
                                                Company = { Name = { Load = true }}
                                            };

                var srl = new SupportRepresentativeLoadSpan(false) {FirstName = {Load = true},
                                                            LastName = {Load = true},
                                                            EmailAddress = { Load = true }
                                                            };

                // The placeholder is shown whenever the feature is on, even if all four lookups
                // below return nothing.
                if (SysConfig.Global.OthersToNotifyEnabled)
                {

                    OTN.Visible = true;

                    var customers = CustomerCollectionService.GetOthersToNotify(customer, cl);

                    // Customers are appended before support representatives, so in each table all
                    // customer rows come first.
                    if (customers.Count > 0)
                    {
                        FillOTNTable(tblCustomerOTN, customers);
                    }

                    var supportreps = SupportRepresentativeCollectionService.GetOthersToNotify(customer, srl);

                    if (supportreps.Count > 0)
                    {
                        FillOTNTableReps(tblCustomerOTN, supportreps);
                    }

                    // Company-level contacts are fetched only when the customer has a real
                    // company, since there is no company entity to query otherwise.
                    if (!customer.Company.IsNew)
                    {
                        var companyCustomers = CustomerCollectionService.GetOthersToNotify(customer.Company, cl);

                        if (companyCustomers.Count > 0)
                        {
                            FillOTNTable(tblCompanyOTN, companyCustomers);
                        }

                        var companySupportReps = SupportRepresentativeCollectionService.GetOthersToNotify(customer.Company, srl);
                        if (companySupportReps.Count > 0)
                        {
                            FillOTNTableReps(tblCompanyOTN, companySupportReps);
                        }
                    }
                }

                // The section is shown whenever the feature is on; the table gets rows only if the
                // customer has contracts, so an empty table prints under the heading otherwise.
                if (SysConfig.Global.UseServiceContracts)
                {
                    uxPlaceHolder_ServiceContracts.Visible = true;
                    if (customer.ServiceContracts.Count > 0)
                    {
                        FillServiceContractsTable(uxTable_ServiceContracts, customer.ServiceContracts);
                    }
                }
                // Same pattern for multi-level companies: the section shows with the feature on,
                // and rows are added only when the customer has companies.
                if (SysConfig.Global.UseMultiLevelCompanies)
                {
                    uxPlaceHolder_Companies.Visible = true;
                    if (customer.Companies.Count > 0)
                    {
                        FillCompaniesTable(uxTable_Companies, customer.Companies);
                    }
                }

                // address information
                txtAddress1.Text = HttpUtility.HtmlEncode(customerRow["ADDRESS1"].ToString());
                // Address and company columns come from the DataSet row, not the entity, and each
                // value is encoded before display.
                txtAddress2.Text = HttpUtility.HtmlEncode(customerRow["ADDRESS2"].ToString());
                txtAddress3.Text = HttpUtility.HtmlEncode(customerRow["ADDRESS3"].ToString());
                txtAddressCity.Text = HttpUtility.HtmlEncode(customerRow["CITY"].ToString());
                txtAddressState.Text = HttpUtility.HtmlEncode(customerRow["STATE"].ToString());
                txtAddressZipPostal.Text = HttpUtility.HtmlEncode(customerRow["ZIP"].ToString());
                txtAddressCountry.Text = HttpUtility.HtmlEncode(customerRow["COUNTRY"].ToString());

                // company information
                txtCompanyLocation.Text = HttpUtility.HtmlEncode(customerRow["LOCATION"].ToString());
                txtComapnyManager.Text = HttpUtility.HtmlEncode(customerRow["MANAGER"].ToString());
                txtCompanyDepartment.Text = HttpUtility.HtmlEncode(customerRow["DEPT"].ToString());
                // SOURCE is stored unencoded because it serves only as input to the int.Parse
                // below, which replaces it with a label in both the success and the failure path.
                txtMiscSource.Text = customerRow["SOURCE"].ToString();

                // Parse/populate the Additional Email Addresses field.
                string[] emailAddresses = customerRow["ADDITIONAL_EMAIL_ADDRESSES"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // colKeeper picks the column for the next address and flips after each one.
                // addBreak becomes true only after column 2 receives its first address, so each
                // column gets a "<br />" before every entry from the second row on. Example:
                // "a@x,b@x,c@x" gives column 1 "a@x<br />c@x" and column 2 "b@x". Empty entries
                // such as in "a@x,,b@x" are dropped by RemoveEmptyEntries, but spaces around
                // entries are kept.
                bool colKeeper = true;
                bool addBreak = false;

                foreach (string emailAddress in emailAddresses)
                {
                    if (colKeeper)
                    {
                        if (addBreak)
                        {
                            txtAdditionalEmailAddressesColumn1.Text += "<br />";
                        }
                        txtAdditionalEmailAddressesColumn1.Text += HttpUtility.HtmlEncode(emailAddress);
                    }
                    else
                    {
                        if (addBreak)
                        {
                            txtAdditionalEmailAddressesColumn2.Text += "<br />";
                        }
                        txtAdditionalEmailAddressesColumn2.Text += HttpUtility.HtmlEncode(emailAddress);
                        // Setting the flag here, after column 2's entry, ensures that the first
                        // pair of addresses never starts with a break in either column.
                        addBreak = true;
                    }
                    colKeeper = !colKeeper;
                }

                //misc. info
                try
                {
                    // The cast to CustomerDataSource does not check that the number is a defined
                    // member, so any integer reaches GetDataSourceLabel unchanged.
                    int sourceType = int.Parse(txtMiscSource.Text);
                    txtMiscSource.Text = CustomerProxyService.GetDataSourceLabel((CustomerDataSource) (sourceType));
                }
                catch
                {
                    // An empty or non-numeric SOURCE makes int.Parse throw, and the catch falls
                    // back to the DirectEntry label. Any other exception from GetDataSourceLabel
                    // also lands here.
                    txtMiscSource.Text = CustomerProxyService.GetDataSourceLabel(CustomerDataSource.DirectEntry);
                }
                txtMiscComments.Text = HttpUtility.HtmlEncode(customerRow["COMMENTS"].ToString());

                // audit history
                var chLoadSpan = new CustomerAuditHistoryLoadSpan(false) { Entry = { Load = true },
                                                                    Owner = { DisplayName = { Load = true }},
                                                                    CreatedDate = { Load = true }
                                                                };
                    
                // Audit entries are fetched for the entity's Identifier with only the entry text,
                // owner display name and creation date loaded.
                var auditHistories = CustomerAuditHistoryCollectionService.Get(chLoadSpan, customer.Identifier);

                foreach (var item in auditHistories)
                {
                    // Each entry renders as "date - owner", a line break, the entry text, and a
                    // blank line before the next entry.
                    txtAuditHistory.Text += DateFormatter.FormatDate(item.CreatedDate);
                    txtAuditHistory.Text += " - ";
                    txtAuditHistory.Text += HttpUtility.HtmlEncode(item.Owner.DisplayName);
                    txtAuditHistory.Text += "<br />";
                    // Encoding comes first so the inserted "<br />" tags are not escaped. "\r\n"
                    // is replaced before lone "\r", so a CRLF pair yields one break instead of
                    // two. A lone "\n" is left as is.
                    txtAuditHistory.Text += HttpUtility.HtmlEncode(item.Entry).Replace("\r\n", "<br />").Replace("\r", "<br />");
                    txtAuditHistory.Text += "<br /><br />";
                }

                // All purchasing rows and flags, including vendor status and the vendor product
                // list, appear only when purchasing is enabled.
                if (SysConfig.Global.UsePurchasing)
                {
                    uxTableRow_Vendor.Visible = true;
                    txtVendor.Text = customer.IsVendor ? "Yes" : "No";

                    uxTableRow_EudPurchase.Visible = true;
                    txtCanSubmitPR.Text = customer.AllowedToSubmitPurchase ? "Yes" : "No";
                    txtAllowVendorSelection.Text = customer.AllowedToSelectVendor ? "Yes" : "No";

                    uxLiteral_AllowRateEdit.Text = customer.AllowedToEditRate ? "Yes" : "No";

                    // Vendor products are fetched only for customers marked as vendors, with
                    // product name, asset type name and price loaded.
                    if (customer.IsVendor)
                    {
                        uxPlaceHolder_VendorProducts.Visible = true;

                        var vendorProducts = VendorProductCollectionService.GetForVendor(
                                                                 new VendorProductLoadSpan(false) {Product = {Name = {Load = true},
                                                                 AssetType = {Type = {Load = true}}},
                                                                                               Price = {Load = true}},
                                                                 new EntityQuery(),
                                                                 customer.Identifier,
                                                                 EntityTypes.Customer,
                                                                 new List<int>());

                        foreach (var vp in vendorProducts)
                        {
                            // Each product row has five cells: asset type, spacer, product name,
                            // spacer, price. This matches the column pattern used by the other
                            // generated tables.
                            var row = new TableRow();

                            var cell = new TableCell();
                            cell.Width = Unit.Percentage(1);
                            cell.Wrap = false;
                            cell.Text = HttpUtility.HtmlEncode(vp.Product.AssetType.Type);
                            row.Cells.Add(cell);

                            cell = new TableCell();
                            cell.Width = Unit.Pixel(1);
                            cell.Text = "&nbsp";
                            row.Cells.Add(cell);

                            cell = new TableCell();
                            cell.Width = Unit.Percentage(1);
                            cell.Wrap = false;
                            cell.Text = HttpUtility.HtmlEncode(vp.Product.Name);
                            row.Cells.Add(cell);

                            cell = new TableCell();
                            cell.Width = Unit.Pixel(1);
                            cell.Text = "&nbsp";
                            row.Cells.Add(cell);

                            cell = new TableCell();
                            cell.Width = Unit.Percentage(1);
                            cell.Wrap = false;
                            // "{0:C}" formats with the current culture's currency rules; for
                            // example, a price of 12.5 under en-US prints "$12.50".
                            cell.Text = String.Format("{0:C}", vp.Price);
                            row.Cells.Add(cell);

                            uxTable_VendorProducts.Rows.Add(row);
                        }
                    }
                }

                //process asset information
                if (SysConfig.Asset.Enabled)
                {
                    // The asset section appears whenever assets are enabled. With no assets,
                    // LoadAssetFieldValues adds no rows.
                    uxPlaceHolder_Assets.Visible = true;
                    LoadAssetFieldValues(customer.Assets, customer);
                }

                if (SysConfig.Global.UseServiceCatalogs)
                {
                    // The service-cost row is shown only with service catalogs on and reports the
                    // entity flag as Yes or No.
                    uxTableRow_EudCanViewServiceCost.Visible = true;
                    txtCanViewServiceCost.Text = customer.CanViewServiceCost ? "Yes" : "No";
                }
            }
        }

        /// <summary>
        /// Adds one seven-cell row per customer: first name, spacer, last name, spacer, email,
        /// spacer, company name. A null or empty collection adds nothing.
        /// </summary>
        private void FillOTNTable(Table OTNTable, CustomerCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (Customer item in collection)
                {
                    TableRow tr = new TableRow();

                    TableCell tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.FirstName);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.LastName);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.EmailAddress);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    // Company.Name is available because the span passed to GetOthersToNotify loads
                    // it; this column sits where FillOTNTableReps prints its fixed text.
                    tc.Text = HttpUtility.HtmlEncode(item.Company.Name);
                    tr.Cells.Add(tc);

                    OTNTable.Rows.Add(tr);
                }
            }
        }

        /// <summary>
        /// Uses the same seven-cell layout as FillOTNTable, so representative rows line up under
        /// customer rows in the same table. The last column holds the fixed text "Support
        /// Representative" instead of a company.
        /// </summary>
        private void FillOTNTableReps(Table OTNTable, SupportRepresentativeCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (SupportRepresentative item in collection)
                {
                    TableRow tr = new TableRow();

                    TableCell tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.FirstName);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.LastName);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(item.EmailAddress);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = "Support Representative";
                    tr.Cells.Add(tc);

                    OTNTable.Rows.Add(tr);
                }
            }
        }

        /// <summary>
        /// One five-cell row per contract: name, spacer, contract ID, spacer, contract type. These
        /// are the three properties the load span requested. A null or empty collection adds
        /// nothing.
        /// </summary>
        private void FillServiceContractsTable(Table serviceContractsTable, ServiceContractCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (ServiceContract serviceContract in collection)
                {
                    var tr = new TableRow();

                    var tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(serviceContract.Name);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(serviceContract.ContractID);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(serviceContract.ContractType);
                    tr.Cells.Add(tc);

                    serviceContractsTable.Rows.Add(tr);
                }
            }
        }

        /// <summary>
        /// One five-cell row per company: name, spacer, phone, spacer, primary contact display
        /// name, all requested by the load span in LoadCustomerFieldValues.
        /// </summary>
        private void FillCompaniesTable(Table companiesTable, CompanyCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (var company in collection)
                {
                    var tr = new TableRow();

                    var tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(company.Name);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(company.Phone);
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(company.PrimaryContact.DisplayName);
                    tr.Cells.Add(tc);

                    companiesTable.Rows.Add(tr);
                }
            }
        }

        /// <summary>
        /// Creates a new <see cref="TableRow"/> using LABEL and DATA of the given <see cref="DataTable"/> and then adds it to <see cref="tblCustomFields"/>
        /// </summary>
        /// <param name="intID">Customer ID</param>
        private void LoadCustomFieldValues(int intID)
        {
            // The proxy is disposed in the finally block even if the fetch throws; the exception
            // then propagates, and the table visibility below is left untouched.
            CustomFieldProxyService CustomFieldService = new CustomFieldProxyService();
            DataSet customFieldData;

            try
            {
                customFieldData = CustomFieldService.GetCustomFieldDetails(intID.ToString(),
                    CustomCollectionType.CUSTOMERS);
            }
            finally
            {
                CustomFieldService.Dispose();
            }

            // Hidden first so that a customer without custom fields prints no empty section.
            tblCustomFields.Visible = false;
            if (ValidateTable(customFieldData.Tables[0]))
            {
                var htmlTableRow = new HtmlTableRow();
                HtmlTableCell htmlTableCell;
                string label = string.Empty;
                string data = string.Empty;
                tblCustomFields.Visible = true;

                // A fresh row is created before the loop and after every field, so each field gets
                // its own row.
                htmlTableRow = new HtmlTableRow();
                var dataView = new DataView(customFieldData.Tables[0]);
                // Sorting on the POS column orders fields by their configured position; ToTable
                // below copies the rows in that sorted order.
                dataView.Sort = "POS ASC";

                foreach (DataRow row in dataView.ToTable().Rows)
                {
                    label = row["LABEL"].ToString();
                    // A missing trailing colon is added, so a label "Cost" prints as "Cost:" and
                    // "Cost:" stays as is.
                    if (!label.EndsWith(":"))
                    {
                        label += ":";
                    }
                    htmlTableCell = new HtmlTableCell("td");
                    htmlTableCell.NoWrap = true;
                    htmlTableCell.Width = "1%";
                    htmlTableCell.InnerText = label;
                    htmlTableRow.Cells.Add(htmlTableCell);

                    htmlTableCell = new HtmlTableCell("td");
                    htmlTableCell.Width = "99%";
                    // TYPE must parse as an integer or int.Parse throws. Currency fields get the
                    // current culture's symbol prepended, so "100" under en-US prints "$100".
                    // Other types print the raw DATA text.
                    if (int.Parse(row["TYPE"].ToString()) == CustomFieldTypes.Currency)
                    {
                        data = NumberFormatInfo.CurrentInfo.CurrencySymbol;
                        data += row["DATA"].ToString();
                    }
                    else
                    {
                        data = row["DATA"].ToString();
                    }

                    // InnerText HTML-encodes the value. Commas get a trailing space so list-style
                    // values wrap, turning "red,blue" into "red, blue".
                    htmlTableCell.InnerText = data.Replace(",", ", ");
                    htmlTableRow.Cells.Add(htmlTableCell);

                    if (htmlTableRow != null)
                    {
                        // The two-cell row (label at 1%, value at 99%) goes into the placeholder
                        // inside the custom field table.
                        phCustomFields.Controls.Add(htmlTableRow);
                    }
                    htmlTableRow = new HtmlTableRow();
                }
            }
        }

        /// <summary>
        /// Looks up an SLA name by ID: an empty ID shows "Default"; otherwise it reads SLA_NAME
        /// from the first row of the table named "SLA". It expects that table to exist and to have
        /// at least one row. The DataSet and the proxy are disposed in finally whether or not the
        /// lookup succeeds.
        /// </summary>
        private void GetSLAName(string slaID)
        {
            if (slaID != string.Empty)
            {
                SLAProxyService SLAService = new SLAProxyService();

                DataSet SLAData = new DataSet();
                try
                {
                    SLAData = SLAService.GetSLAByID(slaID);
                    txtMiscSLAtype.Text = HttpUtility.HtmlEncode(SLAData.Tables["SLA"].Rows[0]["SLA_NAME"].ToString());
                }
                finally
                {
                    SLAData.Dispose();
                    SLAService.Dispose();
                }
            }
            else
            {
                txtMiscSLAtype.Text = "Default";
            }
        }

        /// <summary>
        /// Denies the current user access to the page.
        /// </summary>
        private void DenyPermission()
        {
            // The true argument ends the response, so no code after the redirect runs for this
            // request.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Renders each asset in turn: the per-asset type data is stored in fields, then
        /// InitOptionalFields builds the asset's rows and appends a blank separator row. After the
        /// loop, the last separator is removed so separators sit only between assets.
        /// </summary>
        private void LoadAssetFieldValues(AssetCollection assets, Customer customer)
        {
            foreach (Asset asset in assets)
            {
                // Only the last asset's values remain in these fields once the loop finishes.
                m_AssetGUID = asset.Guid;

                m_IsPCAsset = asset.Type.IsPcAsset;

                if (asset.Type.CustomFieldCollectionID != 0)
                    m_AssetTypeCollectionID = asset.Type.CustomFieldCollectionID;

                // Stored before InitOptionalFields runs because LoadOwners, called at its end,
                // reads this field rather than a parameter.
                m_AssetOptionalFields = asset.Type.OptionalFields;

                //Get Management/Warranty Settings
                bool maintenance = asset.Type.TrackMaintenance;
                bool warranty = asset.Type.TrackWarranty;

                InitOptionalFields(
                    (AssetTypeOptionalFields)m_AssetOptionalFields,
                    asset, maintenance, warranty);
            }

            // When at least one asset was rendered, the last row is the blank separator that
            // InitOptionalFields appended for the final asset.
            if (tblAsset.Rows.Count > 0)
                tblAsset.Rows.RemoveAt(tblAsset.Rows.Count - 1);
        }

        /// <summary>
        /// Lays out one asset in the five-column grid. Name and Type always fill the first row.
        /// Each optional field then takes a label/value pair: a row holding 2 cells gets a spacer
        /// so the pair goes into the right half, and a row holding 5 cells is full, so it is added
        /// and a new row started. Owners and a blank separator row follow.
        /// </summary>
        private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, Asset asset,
            bool trackMaint, bool trackWarranty)
        {
            var tr = default(TableRow);
            var tc = default(TableCell);

            // The first row always holds Name, spacer and Type, giving five cells.
            tr = new TableRow();
            #region Name

            tc = new TableCell();
            tc.Wrap = false;

            lblAssetName = new Label();
            lblAssetName.Text = "Asset Name:";
            tc.Wrap = false;
            tc.Width = Unit.Percentage(20);
            tc.Controls.Add(lblAssetName);
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(30);
            txtAssetName = new Literal();
            txtAssetName.Text = HttpUtility.HtmlEncode(asset.Name);
            tc.Controls.Add(txtAssetName);
            tr.Cells.Add(tc);

            tc = new TableCell();
            // An int converts implicitly to a pixel Unit, so this spacer cell is one pixel wide.
            tc.Width = 1;
            tc.Text = "&nbsp;";
            tr.Cells.Add(tc);
            #endregion

            #region Type

            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(20);
            lblAssetType = new Label();
            lblAssetType.Text = "Asset Type:";
            tc.Wrap = false;
            tc.Controls.Add(lblAssetType);
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(30);
            txtAssetType = new Literal();
            txtAssetType.Text = HttpUtility.HtmlEncode(asset.Type.Type);
            tc.Controls.Add(txtAssetType);
            tr.Cells.Add(tc);
            #endregion

            // The Name/Type row is added here, but tr still refers to it with five cells, which
            // the Cells.Count == 5 checks below meet.
            tblAsset.Rows.Add(tr);

            //Create rest of fields based on Optional fields

            #region Model
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Model) > 0)
            {
                // Model, when set, always starts a new row, and its pair gives that row two cells.
                tr = new TableRow();

                tc = new TableCell();
                lblAssetModel = new Label();
                lblAssetModel.Text = "Model:";
                tc.Controls.Add(lblAssetModel);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetModel = new Literal();
                txtAssetModel.Text = HttpUtility.HtmlEncode(asset.Model);
                tc.Controls.Add(txtAssetModel);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Manufacturer
            // Placement rule, shared with the fields below. Example with Model, Manufacturer and
            // Tag Number set: Model leaves 2 cells; Manufacturer adds a spacer and its pair,
            // making 5; Tag Number sees 5, adds that row and starts a new one with its pair; the
            // closing step then pads the 2-cell row.
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Manufacturer) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetManufacturer = new Label();
                lblAssetManufacturer.Text = "Manufacturer:";
                tc.Controls.Add(lblAssetManufacturer);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetManufacturer = new Literal();
                txtAssetManufacturer.Text = HttpUtility.HtmlEncode(asset.Manufacturer);
                tc.Controls.Add(txtAssetManufacturer);
                tr.Cells.Add(tc);
            }
            #endregion
            #region TagNumber
            // Tag Number follows the same half-row placement rule as Manufacturer.
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Tag_Number) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetTagNum = new Label();
                lblAssetTagNum.Text = "Tag Number:";
                tc.Controls.Add(lblAssetTagNum);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetTagNum = new Literal();
                txtAssetTagNum.Text = HttpUtility.HtmlEncode(asset.TagNumber);
                tc.Controls.Add(txtAssetTagNum);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Serial Number
            // Serial Number follows the same placement rule.
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Serial_Number) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetSerNum = new Label();
                lblAssetSerNum.Text = "Serial Number:";
                tc.Controls.Add(lblAssetSerNum);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetSerNum = new Literal();
                txtAssetSerNum.Text = HttpUtility.HtmlEncode(asset.SerialNumber);
                tc.Controls.Add(txtAssetSerNum);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Location
            // Location follows the same placement rule.
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Location) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetLocation = new Label();
                lblAssetLocation.Text = "Location:";
                tc.Controls.Add(lblAssetLocation);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetLocation = new Literal();
                txtAssetLocation.Text = HttpUtility.HtmlEncode(asset.Location);
                tc.Controls.Add(txtAssetLocation);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Purchase Date
            // Purchase Date follows the same placement rule.
            if (((int) intOptionalFields & (int) AssetTypeOptionalFields.Purchase_Date) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetPurchaseDate = new Label();
                lblAssetPurchaseDate.Text = "Purchase Date:";
                tc.Controls.Add(lblAssetPurchaseDate);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetPurchaseDate = new Literal();

                // DateTime.MinValue marks an unset date and prints as a non-breaking space. Other
                // dates use the current culture's short date format.
                if (asset.PurchaseDate != DateTime.MinValue)
                    txtAssetPurchaseDate.Text = asset.PurchaseDate.ToShortDateString();
                else
                    txtAssetPurchaseDate.Text = "&nbsp;";

                tc.Controls.Add(txtAssetPurchaseDate);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Maintenance End Date
            // The maintenance date depends on the asset type's TrackMaintenance flag, not on the
            // optional-field mask, but uses the same placement rule.
            if (trackMaint)
            {
                if (tr == null)
                    tr = new TableRow();
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetMED = new Label();
                // Label.Text is emitted without encoding, so the &nbsp; entities render as spaces
                // and keep the label on one line.
                lblAssetMED.Text = "Maintenance&nbsp;Expiration&nbsp;Date:";
                tc.Controls.Add(lblAssetMED);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetMED = new Literal();

                // Same MinValue rule as the purchase date.
                if (asset.MaintenanceEndDate != DateTime.MinValue)
                    txtAssetMED.Text = asset.MaintenanceEndDate.ToShortDateString();
                else
                    txtAssetMED.Text = "&nbsp;";

                tc.Controls.Add(txtAssetMED);
                tr.Cells.Add(tc);
            }
            #endregion
            #region Warranty End Date
            // The warranty date is driven by the type's TrackWarranty flag and placed like the
            // other fields.
            if (trackWarranty)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = 1;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    tblAsset.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                lblAssetWED = new Label();
                // Written with &nbsp; entities for the same reason as the maintenance label above.
                lblAssetWED.Text = "Warranty&nbsp;Expiration&nbsp;Date:";
                tc.Controls.Add(lblAssetWED);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetWED = new Literal();

                // Same MinValue rule as the other dates.
                if (asset.WarrantyEndDate != DateTime.MinValue)
                    txtAssetWED.Text = asset.WarrantyEndDate.ToShortDateString();
                else
                    txtAssetWED.Text = "&nbsp;";

                tc.Controls.Add(txtAssetWED);
                tr.Cells.Add(tc);
            }
            #endregion

            // A row left with only one label/value pair gets a filler cell spanning three columns,
            // so every row covers the full five-column width before it is added.
            if (tr != null)
            {
                if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 3;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }

                tblAsset.Rows.Add(tr);
            }

            // Owners are listed after the optional fields, using the mask stored in
            // m_AssetOptionalFields for this asset.
            LoadOwners(asset.Owners);

            // add one last blank line at end of fields.
            tr = new TableRow();

            // The blank separator spans all five columns; LoadAssetFieldValues removes the one
            // appended for the final asset.
            tc = new TableCell();
            tc.ColumnSpan = 5;
            tc.Text = "&nbsp;";
            tr.Cells.Add(tc);

            tblAsset.Rows.Add(tr);
        }

        /// <summary>
        /// Adds owner rows to tblAsset only when the lowest bit of m_AssetOptionalFields is set.
        /// The first row holds the "Owners:" label, and every owner cell spans four columns, so
        /// each row covers five.
        /// </summary>
        private void LoadOwners(CustomerCollection owners)
        {
            var tr = default(TableRow);
            var tc = default(TableCell);

            // Reads the mask from the instance field, so it must match the asset passed in by
            // InitOptionalFields.
            if ((1 & m_AssetOptionalFields) > 0)
            {
                tr = new TableRow();

                #region Owners
                tc = new TableCell();
                lblAssetOwner = new Label();
                lblAssetOwner.Text = "Owners:";
                tc.Controls.Add(lblAssetOwner);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                foreach (Customer owner in owners)
                {
                    string strOwner = owner.DisplayName;
                    
                    // The first owner shares the label row. Each later owner is placed on a new
                    // row that starts with a blank cell under the label, so names form a single
                    // column. Example: owners A and B give a row "Owners: | A" and a row "blank |
                    // B".
                    if (tr.Cells.Count >= 2)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();

                        tc = new TableCell();
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }

                    tc = new TableCell();
                    tc.Wrap = false;
                    tc.ColumnSpan = 4;
                    txtAssetOwner = new Literal();
                    txtAssetOwner.Text = HttpUtility.HtmlEncode(strOwner);
                    tc.Controls.Add(txtAssetOwner);
                    tr.Cells.Add(tc);
                }
                // With no owners, the label row has only its label cell and gets a blank cell
                // spanning four columns to stay five wide.
                if (tr.Cells.Count == 1)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 4;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }

                tblAsset.Rows.Add(tr);
                #endregion
            }
        }

        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event before the base initialization
        /// runs, so the handler is in place for this request's Load phase.
        /// </summary>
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
        }
    }
}
