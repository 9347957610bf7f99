/*
 * Renders a read-only, printable view of one company. Page_Load parses the identifier inherited
 * from the base print control and, when it is not zero, calls LoadCompany and then
 * LoadCustomFieldValues. LoadCompany fetches the company once, with a load span naming the related
 * properties it later reads, and fills the markup labels with HTML-encoded values. Depending on
 * licence and configuration switches, it also builds the others-to-notify, service-contract,
 * audit-history, vendor-product and asset sections. Asset rows are built through the chain
 * LoadAssetFieldValues, InitOptionalFields, LoadOwners, which share per-asset state in private
 * fields, while custom fields come from a separate proxy service as a DataSet.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.ComponentModel;
using System.Globalization;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.CompanyPages.UserControls
{
    /// <summary>
    /// Every section is filled during the Load event, which OnInit wires to Page_Load;
    /// SourceEntryIdentifier, read there, is not declared in this class and so comes from
    /// PrintControl.
    /// </summary>
    public class PrintCompanyControl : PrintControl
    {
        /// <summary>
        /// Each protected control field whose name matches a control ID in the markup is assigned
        /// by ASP.NET when the control tree is built; the lbl fields carry captions, and the txt
        /// fields, although also Labels, receive the HTML-encoded company values in LoadCompany.
        /// </summary>
        protected Label lblCompanyName;
        protected Label txtName;
        protected Label lblPrimaryContact;
        protected Label txtPrimaryContactName;
        protected Label lblCompanyNumber;
        protected Label txtCompanyNumber;
        protected Label lblRegion;
        protected Label txtRegion;
        protected Label lblPhone;
        protected Label txtPhone;
        protected Label lblIndustry;
        protected Label txtIndustry;
        protected Label lblLocation;
        protected Label txtLocation;
        protected Label lblStreetAddress1;
        protected Label txtStreetAddress1;
        protected Label txtStreetAddress2;
        protected Label txtStreetAddress3;
        protected Label lblStreetCity;
        protected Label txtStreetCity;
        protected Label lblStreetState;
        protected Label txtStreetState;
        protected Label lblStreetPostalCode;
        protected Label txtStreetPostalCode;
        protected Label lblStreetCountry;
        protected Label txtStreetCountry;
        protected Label lblMailingAddress1;
        protected Label txtMailingAddress1;
        protected Label txtMailingAddress2;
        protected Label txtMailingAddress3;
        protected Label lblMailingCity;
        protected Label txtMailingCity;
        protected Label lblMailingState;
        protected Label txtMailingState;
        protected Label lblMailingPostalCode;
        protected Label txtMailingPostalCode;
        protected Label lblMailingCountry;
        protected Label txtMailingCountry;
        protected Label lblSLAType;
        /// <summary>
        /// Despite the lst prefix this is a Label; it shows only the service level agreement name
        /// and keeps its marked-up text when the licence is asset-management-only or the company
        /// has no agreement.
        /// </summary>
        protected Label lstSLAType;
        protected Label lblComments;
        protected Label txtComments;
        /// <summary>
        /// Hidden at the start of LoadCustomFieldValues and shown again only when the first table
        /// of the custom field DataSet has rows.
        /// </summary>
        protected HtmlTable tblCustomFields;
        /// <summary>
        /// Receives one encoded group name per line, each followed by a &lt;br /&gt; tag, appended
        /// in LoadCompany.
        /// </summary>
        protected Literal ltlMembers;

        // Others To Notify
        protected PlaceHolder OTN;
        /// <summary>
        /// Made visible only when service contracts are enabled in a full licence; the table inside
        /// gets one code-built row per contract.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_ServiceContracts;
        /// <summary>
        /// tblCompanyOTN takes customer rows first and support representative rows after them, both
        /// seven cells wide so the columns line up.
        /// </summary>
        protected Table tblCompanyOTN, uxTable_ServiceContracts;

        /// <summary>
        /// Target for the custom field rows; each row is added to this placeholder rather than
        /// directly to tblCustomFields.
        /// </summary>
        protected PlaceHolder phCustomFields;

        /// <summary>
        /// Accumulates the audit history as HTML: for each entry the date, owner, a break, the
        /// entry text and a blank line.
        /// </summary>
        protected Literal txtAuditHistory;

        /// <summary>
        /// For if Approval Management is on
        /// </summary>
        protected Label uxLabel_ApprovalCycleName;

        /// <summary>
        /// For if Configuration Management is on
        /// </summary>
        protected Label uxLabel_AssociatedConfigurationItemName;

        //Procurement Fields
        protected Label lblVendor;
        /// <summary>
        /// Set to the literal Yes or No only when purchasing is enabled, in which case
        /// uxTableRow_Vendor is shown as well.
        /// </summary>
        protected Literal txtVendor;
        protected HtmlTableRow uxTableRow_Vendor;

        /// <summary>
        /// Shown, and its table filled, only for companies flagged as vendors while purchasing is
        /// enabled.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_VendorProducts;
        protected Table uxTable_VendorProducts;

        //Asset Management Fields
        protected PlaceHolder uxPlaceHolder_Assets;
        /// <summary>
        /// Filled entirely in code: for each asset a block of five-column rows from
        /// InitOptionalFields and LoadOwners, followed by one blank separator row.
        /// </summary>
        protected Table tblAsset;
        /// <summary>
        /// The asset label and literal fields below are replaced with new instances for every
        /// asset, so after loading they refer only to the controls created for the last asset.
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

        private Guid m_AssetGUID = Guid.Empty;
        private bool m_IsPCAsset;
        /// <summary>
        /// Only overwritten when the asset type has a non-zero custom field collection ID, so an
        /// asset whose type has none keeps the value left by an earlier asset.
        /// </summary>
        private int m_AssetTypeCollectionID;
        /// <summary>
        /// Optional-field bit flags of the asset currently being rendered; LoadAssetFieldValues
        /// sets it before calling InitOptionalFields, and LoadOwners reads it, so LoadOwners
        /// depends on being reached through that chain.
        /// </summary>
        private int m_AssetOptionalFields;

        private void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws FormatException on a non-numeric identifier and OverflowException
            // outside the Int32 range, so such input ends the load with an exception rather than
            // an empty page.
            int companyIdentifier = int.Parse(SourceEntryIdentifier);

            // Identifier 0 leaves every label as marked up and skips both the company read and the
            // custom field read.
            if (companyIdentifier == 0)
                return;

            // The company sections are filled before the custom fields; both reads are keyed by
            // the same identifier.
            LoadCompany(companyIdentifier);
            LoadCustomFieldValues(companyIdentifier);
        }

        /// <summary>
        /// Checks if data table has rows otherwise returns fals
        /// </summary>
        /// <param name="table">data table</param>
        /// <returns></returns>
        private bool ValidateTable(DataTable table)
        {
            // Null and zero-row tables are treated alike, so the caller tests one boolean before
            // touching Rows.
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

        #region Load Company
        private void LoadCompany(int identifier)
        {

            // The span names the related properties read below, such as the agreement name,
            // contact display name, group names, asset owners and types, and the service contract
            // columns, so a newly displayed related field belongs in this list as well.
            CompanyLoadSpan loadSpan = new CompanyLoadSpan(true);
            loadSpan.ServiceLevelAgreement.Name.Load = true;
            loadSpan.PrimaryContact.DisplayName.Load = true;
            loadSpan.Groups.Name.Load = true;
            loadSpan.IsVendor.Load = true;
            loadSpan.Assets.LoadAllProperties();
            loadSpan.Assets.Owners.DisplayName.Load = true;
            loadSpan.Assets.Type.LoadAllProperties();
            loadSpan.ServiceContracts.Name.Load = true;
            loadSpan.ServiceContracts.ContractID.Load = true;
            loadSpan.ServiceContracts.ContractType.Load = true;
            loadSpan.AssociatedConfigurationItem.Name.Load = true;
            loadSpan.ApprovalCycle.Name.Load = true;

            Company thisCompany = CompanyService.Get(identifier, loadSpan);

            // Every free-text value is passed through HttpUtility.HtmlEncode before display, so
            // characters such as < and & appear literally instead of being read as markup.
            txtName.Text                        = HttpUtility.HtmlEncode(thisCompany.Name);
            txtCompanyNumber.Text               = HttpUtility.HtmlEncode(thisCompany.Number);
            txtRegion.Text                      = HttpUtility.HtmlEncode(thisCompany.Region);
            txtPhone.Text                       = HttpUtility.HtmlEncode(thisCompany.Phone);
            txtIndustry.Text                    = HttpUtility.HtmlEncode(thisCompany.Industry);
            txtLocation.Text                    = HttpUtility.HtmlEncode(thisCompany.Location);
            txtStreetAddress1.Text              = HttpUtility.HtmlEncode(thisCompany.StreetAddress1);
            txtStreetAddress2.Text              = HttpUtility.HtmlEncode(thisCompany.StreetAddress2);
            txtStreetAddress3.Text              = HttpUtility.HtmlEncode(thisCompany.StreetAddress3);
            txtStreetCity.Text                  = HttpUtility.HtmlEncode(thisCompany.StreetAddressCity);
            txtStreetState.Text                 = HttpUtility.HtmlEncode(thisCompany.StreetAddressState);
            txtStreetPostalCode.Text            = HttpUtility.HtmlEncode(thisCompany.StreetAddressPostalCode);
            txtStreetCountry.Text               = HttpUtility.HtmlEncode(thisCompany.StreetAddressCountry);
            txtMailingAddress1.Text             = HttpUtility.HtmlEncode(thisCompany.MailingAddress1);
            txtMailingAddress2.Text             = HttpUtility.HtmlEncode(thisCompany.MailingAddress2);
            txtMailingAddress3.Text             = HttpUtility.HtmlEncode(thisCompany.MailingAddress3);
            txtMailingCity.Text                 = HttpUtility.HtmlEncode(thisCompany.MailingAddressCity);
            txtMailingState.Text                = HttpUtility.HtmlEncode(thisCompany.MailingAddressState);
            txtMailingPostalCode.Text           = HttpUtility.HtmlEncode(thisCompany.MailingAddressPostalCode);
            txtMailingCountry.Text              = HttpUtility.HtmlEncode(thisCompany.MailingAddressCountry);
            txtComments.Text                    = HttpUtility.HtmlEncode(thisCompany.Comments);

            // IsNew on a related entity is used as the test for not set; the contact name is
            // written only when the primary contact is not new.
            if (!thisCompany.PrimaryContact.IsNew)
                txtPrimaryContactName.Text = HttpUtility.HtmlEncode(thisCompany.PrimaryContact.DisplayName);

            // The agreement name is hidden in asset-management-only licences, the same gate used
            // below for approval cycles and service contracts.
            if (SysConfig.License.IsAssetManagementOnly == false)
            {
                if (!thisCompany.ServiceLevelAgreement.IsNew)
                    lstSLAType.Text                 = HttpUtility.HtmlEncode(thisCompany.ServiceLevelAgreement.Name);
            }

            // All three conditions must hold: a full licence, incident approvals enabled and an
            // approval cycle on the company.
            if (SysConfig.License.IsAssetManagementOnly == false && SysConfig.Incident.Approvals.Enabled && !thisCompany.ApprovalCycle.IsNew)
                uxLabel_ApprovalCycleName.Text          = HttpUtility.HtmlEncode(thisCompany.ApprovalCycle.Name);

            // Shown only when the CMDB switch is on and the company has an associated
            // configuration item.
            if (SysConfig.Global.UseCMDB && !thisCompany.AssociatedConfigurationItem.IsNew)
                uxLabel_AssociatedConfigurationItemName.Text = HttpUtility.HtmlEncode(thisCompany.AssociatedConfigurationItem.Name);

            // Each group name is encoded and followed by a break; groups A and B give A<br />B<br
            // />.
            foreach (Group entityObject in thisCompany.Groups)
                ltlMembers.Text += HttpUtility.HtmlEncode(entityObject.Name) + "<br />";

            // OTN becomes visible whenever the switch is on, even if neither list returns anyone,
            // in which case the table keeps only its marked-up content.
            if (SysConfig.Global.OthersToNotifyEnabled == true)
            {
                // Only the four values written by FillOTNTable are requested: first name, last
                // name, e-mail address and the customer's company name.
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.FirstName.Load = true;
                customerLoadSpan.LastName.Load = true;
                customerLoadSpan.EmailAddress.Load = true;
                customerLoadSpan.Company.Name.Load = true;

                OTN.Visible = true;

                CustomerCollection customerCollection = CustomerCollectionService.GetOthersToNotify(thisCompany, customerLoadSpan);

                if (customerCollection.Count > 0)
                    FillOTNTable(tblCompanyOTN, customerCollection);

                // Representatives have no company column, so their span loads only names and
                // e-mail address; FillOTNTableReps writes fixed text in that column.
                SupportRepresentativeLoadSpan srLoadSpan = new SupportRepresentativeLoadSpan(false);
                srLoadSpan.FirstName.Load = true;
                srLoadSpan.LastName.Load = true;
                srLoadSpan.EmailAddress.Load = true;

                SupportRepresentativeCollection repsCollection = SupportRepresentativeCollectionService.GetOthersToNotify(thisCompany, srLoadSpan);

                // Called after the customer fill, so representatives are listed after customers in
                // the same table.
                if (repsCollection.Count > 0)
                    FillOTNTableReps(tblCompanyOTN, repsCollection);
            }

            // The placeholder is made visible even when the company has no contracts; rows are
            // added only when there is at least one.
            if (SysConfig.License.IsAssetManagementOnly == false && SysConfig.Global.UseServiceContracts == true)
            {
                uxPlaceHolder_ServiceContracts.Visible = true;

                if (thisCompany.ServiceContracts.Count > 0)
                    FillServiceContractsTable(uxTable_ServiceContracts, thisCompany.ServiceContracts);  
            }

            #region Audit History

            // Audit entries are fetched separately with their own span: created date, entry text
            // and owner display name.
            CompanyAuditHistoryLoadSpan loadSpanAuditHistory = new CompanyAuditHistoryLoadSpan(false);
            loadSpanAuditHistory.CreatedDate.Load = true;
            loadSpanAuditHistory.Entry.Load = true;
            loadSpanAuditHistory.Owner.DisplayName.Load = true;

            CompanyAuditHistoryCollection auditHistory = CompanyAuditHistoryCollectionService.Get(loadSpanAuditHistory, thisCompany.Identifier);

            foreach (CompanyAuditHistory entity in auditHistory)
            {
                // The date goes through DateFormatter without encoding, while owner and entry are
                // encoded; an entry a<b followed by CRLF and c becomes a&lt;b<br />c.
                txtAuditHistory.Text += DateFormatter.FormatDate(entity.CreatedDate);
                txtAuditHistory.Text += " - ";
                txtAuditHistory.Text += HttpUtility.HtmlEncode(entity.Owner.DisplayName);
                txtAuditHistory.Text += "<br />";
                // Encoding comes before the replacements so the inserted <br /> tags stay markup;
                // replacing CRLF first turns each pair into one break, the second Replace handles
                // lone carriage returns, and a lone line feed is left as it is.
                txtAuditHistory.Text += HttpUtility.HtmlEncode(entity.Entry).Replace("\r\n", "<br />").Replace("\r", "<br />");
                txtAuditHistory.Text += "<br /><br />";
            }

            #endregion

            #region Procurement Fields...
            // With purchasing on the vendor row is shown; the product list is queried and shown
            // only when IsVendor is true.
            if (SysConfig.Global.UsePurchasing == true)
            {
                uxTableRow_Vendor.Visible = true;
                txtVendor.Text = thisCompany.IsVendor == true ? "Yes" : "No";
                if (thisCompany.IsVendor == true)
                {
                    uxPlaceHolder_VendorProducts.Visible = true;

                    VendorProductLoadSpan vendorProductLoadSpan = new VendorProductLoadSpan(false);
                    vendorProductLoadSpan.Product.Name.Load = true;
                    vendorProductLoadSpan.Product.AssetType.Type.Load = true;
                    vendorProductLoadSpan.Price.Load = true;

                    // The company is passed by its identifier together with EntityTypes.Company;
                    // the EntityQuery and the int list are both newly created and empty.
                    VendorProductCollection vendorProductCollection = VendorProductCollectionService.GetForVendor(vendorProductLoadSpan, new EntityQuery(), thisCompany.Identifier, EntityTypes.Company, new System.Collections.Generic.List<int>());

                    foreach (VendorProduct vendorProductEntity in vendorProductCollection)
                    {
                        // Each product becomes a five-cell row: asset type, spacer, product name,
                        // spacer, price.
                        TableRow tr = new TableRow();


                        TableCell td = new TableCell();
                        td.Width = Unit.Percentage(1);
                        td.Wrap = false;
                        td.Text = HttpUtility.HtmlEncode(vendorProductEntity.Product.AssetType.Type);
                        tr.Cells.Add(td);

                        td = new TableCell();
                        td.Width = Unit.Pixel(1);
                        td.Text = "&nbsp";
                        tr.Cells.Add(td);

                        td = new TableCell();
                        td.Width = Unit.Percentage(1);
                        td.Wrap = false;
                        td.Text = HttpUtility.HtmlEncode(vendorProductEntity.Product.Name);
                        tr.Cells.Add(td);

                        td = new TableCell();
                        td.Width = Unit.Pixel(1);
                        td.Text = "&nbsp";
                        tr.Cells.Add(td);

                        td = new TableCell();
                        td.Width = Unit.Percentage(1);
                        td.Wrap = false;
                        // The {0:C} format uses the current culture, so a price of 12.5 renders as
                        // $12.50 under en-US.
                        td.Text = String.Format("{0:C}", vendorProductEntity.Price);
                        tr.Cells.Add(td);

                        uxTable_VendorProducts.Rows.Add(tr);
                    }
                }
            }
            #endregion

            #region Asset Management Fields...
            // Assets are rendered only when asset management is enabled; each asset in the loaded
            // collection gets its own block in tblAsset.
            if (SysConfig.Asset.Enabled == true)
            {
                uxPlaceHolder_Assets.Visible = true;

                LoadAssetFieldValues(thisCompany.Assets, thisCompany);
            }
            #endregion
        }
        #endregion

        #region Fill Others To Notify OTN

        /// <summary>
        /// Fills the OTN table with the rows of the customer collection bound results.
        /// </summary>
        /// <param name="OTNTable"></param>
        /// <param name="collection"></param>
        private void FillOTNTable(Table OTNTable, CustomerCollection collection)
        {
            // A null or empty collection leaves the table unchanged.
            if (collection != null && collection.Count > 0)
            {
                foreach (Customer entity in collection)
                {
                    // Seven cells per customer: first name, last name, e-mail and company name,
                    // with a 1-pixel spacer between each; data cells are 1% wide and unwrapped, so
                    // each column shrinks to fit its content.
                    TableRow tr = new TableRow();

                    TableCell td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.FirstName);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.LastName);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.EmailAddress);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.Company.Name);
                    tr.Cells.Add(td);

                    OTNTable.Rows.Add(tr);

                }
            }
        }

        /// <summary>
        /// Fills the OTN table with the rows of the support rep collection bound results.
        /// </summary>
        /// <param name="OTNTable"></param>
        /// <param name="collection"></param>
        private void FillOTNTableReps(Table OTNTable, SupportRepresentativeCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (SupportRepresentative entity in collection)
                {
                    // Same seven-cell layout as FillOTNTable so both kinds of person line up in
                    // one table; the last column holds the fixed text Support Representative in
                    // place of a company name.
                    TableRow tr = new TableRow();

                    TableCell td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.FirstName);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.LastName);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.EmailAddress);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = "Support Representative";
                    tr.Cells.Add(td);

                    OTNTable.Rows.Add(tr);
                }
            }
        }
        #endregion

        #region FillServiceContractsTable

        /// <summary>
        /// Adds a five-cell row per contract to the given table: name, spacer, contract ID, spacer,
        /// contract type, each value HTML-encoded; a null or empty collection adds nothing.
        /// </summary>
        private void FillServiceContractsTable(Table serviceContractsTable, ServiceContractCollection collection)
        {
            if (collection != null && collection.Count > 0)
            {
                foreach (ServiceContract entity in collection)
                {
                    TableRow tr = new TableRow();

                    TableCell td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.Name);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.ContractID);
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Pixel(1);
                    td.Text = "&nbsp";
                    tr.Cells.Add(td);

                    td = new TableCell();
                    td.Width = Unit.Percentage(1);
                    td.Wrap = false;
                    td.Text = HttpUtility.HtmlEncode(entity.ContractType);
                    tr.Cells.Add(td);

                    serviceContractsTable.Rows.Add(tr);
                }
            }
        }
        #endregion

        #region Custom Field methods
        /// <summary>
        /// Loads their custom field values.
        /// </summary>
        /// <param name="identiferAsInt"></param>
        private void LoadCustomFieldValues(int identiferAsInt)
        {
            // The proxy service is disposed in the finally block, so it is released even when
            // GetCustomFieldDetails throws; the exception still propagates and the method stops
            // there.
            CustomFieldProxyService cfService = new CustomFieldProxyService();

            DataSet custom;

            try
            {
                // The company identifier is sent as a string together with
                // CustomCollectionType.COMPANIES.
                custom = cfService.GetCustomFieldDetails(identiferAsInt.ToString(), CustomCollectionType.COMPANIES);
            }
            finally
            {
                cfService.Dispose();
            }

            // Hiding the table first means a company without custom fields shows no empty table;
            // it is shown again only when rows exist.
            tblCustomFields.Visible = false;

            if (ValidateTable(custom.Tables[0]))
            {
                HtmlTableRow customRow = null;
                HtmlTableCell customCell;

                string labelString = "";
                string dataString = "";

                tblCustomFields.Visible = true;

                customRow = new HtmlTableRow();

                //Sort Custom Fields
                DataView dv = new DataView(custom.Tables[0]);
                // Sorting by the POS column ascending fixes display order, and ToTable copies the
                // view so rows are read in that order; POS values 3, 1, 2 are shown as 1, 2, 3.
                dv.Sort = "POS ASC";
                foreach (DataRow row in dv.ToTable().Rows)
                {
                    labelString = row["LABEL"].ToString();

                    // A colon is appended only when missing, so Budget and Budget: both display as
                    // Budget:.
                    if (labelString.EndsWith(":") == false)
                        labelString += ":";

                    customCell = new HtmlTableCell("td");

                    customCell.NoWrap = true;
                    customCell.Width = "1%";
                    // InnerText HTML-encodes its value, so both label and data appear literally.
                    customCell.InnerText = labelString;
                    customRow.Cells.Add(customCell);

                    customCell = new HtmlTableCell("td");

                    customCell.Width = "99%";

                    // TYPE must be numeric or int.Parse throws; currency fields get the current
                    // culture's symbol prefixed, so DATA 250 shows as $250 under en-US, and other
                    // types show DATA unchanged.
                    if (int.Parse(row["TYPE"].ToString()) == Fenvolia.cSupport.Entities.CustomFieldTypes.Currency)
                        dataString = NumberFormatInfo.CurrentInfo.CurrencySymbol + row["DATA"].ToString();
                    else
                        dataString = row["DATA"].ToString();

                    // A space is added after every comma, so red,blue shows as red, blue; text
                    // that already has a comma and a space gains a second space.
                    customCell.InnerText = dataString.Replace(",", ", ");
                    customRow.Cells.Add(customCell);

                    if (customRow != null)
                        phCustomFields.Controls.Add(customRow);

                    // A fresh row per field makes every custom field one two-cell row: the label
                    // at 1% width without wrapping and the value at 99%.
                    customRow = new HtmlTableRow();
                }
            }
        }
        #endregion

        #region LoadAssetFieldValues...
        /// <summary>
        /// For each asset, copies the type settings into the shared fields and calls
        /// InitOptionalFields, which appends that asset's rows plus a trailing blank separator row
        /// to tblAsset; the last separator is removed at the end.
        /// </summary>
        private void LoadAssetFieldValues(AssetCollection assets, Company company)
        {
            foreach (Asset asset in assets)
            {
                m_AssetGUID = asset.Guid;
                m_IsPCAsset = asset.Type.IsPcAsset;

                if (asset.Type.CustomFieldCollectionID != 0)
                    m_AssetTypeCollectionID = asset.Type.CustomFieldCollectionID;

                m_AssetOptionalFields = asset.Type.OptionalFields;

                bool trackMaint = asset.Type.TrackMaintenance;

                bool trackWarranty = asset.Type.TrackWarranty;

                // The flags are cast to AssetTypeOptionalFields here, while LoadOwners reads
                // m_AssetOptionalFields directly, so both describe the same asset only because the
                // field is assigned just before this call.
                InitOptionalFields((AssetTypeOptionalFields)m_AssetOptionalFields, asset, trackMaint, trackWarranty);
            }

            // remove last tr...
            if (tblAsset.Rows.Count > 0)
                tblAsset.Rows.RemoveAt(tblAsset.Rows.Count - 1);
        }
        /// <summary>
        /// Lays out one asset in rows of five columns: label 20%, value 30%, a 1-pixel spacer,
        /// label 20%, value 30%. The first row always holds Asset Name and Asset Type, and each
        /// enabled optional field then takes the next free half-row, judged by row.Cells.Count: 2
        /// means the left half is used, so a spacer is added and the field goes right; 5 means the
        /// row is full, so it is added to tblAsset and a new row starts.
        /// </summary>
        private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, Asset asset,
                        bool trackMaint, bool trackWarranty)
        {
            TableRow row = null;
            TableCell cell = null;

            row = new TableRow();
            cell = new TableCell();
            cell.Wrap = false;

            lblAssetName = new Label();
            lblAssetName.Text = "Asset Name:";

            cell.Wrap = false;
            cell.Width = Unit.Percentage(20);
            cell.Controls.Add(lblAssetName);
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.Wrap = false;
            cell.Width = Unit.Percentage(30);

            txtAssetName = new Literal();
            txtAssetName.Text = HttpUtility.HtmlEncode(asset.Name);

            cell.Controls.Add(txtAssetName);
            row.Cells.Add(cell);

            cell = new TableCell();
            // An int assigned to Width converts implicitly to a pixel Unit, so this spacer is 1
            // pixel wide.
            cell.Width = 1;
            cell.Text = "&nbsp;";
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.Wrap = false;
            cell.Width = Unit.Percentage(20);

            lblAssetType = new Label();
            lblAssetType.Text = "Asset Type:";

            cell.Wrap = false;
            cell.Controls.Add(lblAssetType);
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.Wrap = false;
            cell.Width = Unit.Percentage(30);
            txtAssetType = new Literal();
            txtAssetType.Text = HttpUtility.HtmlEncode(asset.Type.Type);
            cell.Controls.Add(txtAssetType);
            row.Cells.Add(cell);

            // Model, when enabled, always starts a fresh row after this full Name and Type row;
            // with Model, Manufacturer and Tag Number enabled the rows become Model with
            // Manufacturer, then Tag Number padded on the right.
            this.tblAsset.Rows.Add(row);

            // Each optional field is tested as one bit of the flags value, so any combination of
            // fields can be enabled.
            if ((((int)AssetTypeOptionalFields.Model) & (int)intOptionalFields) > 0)
            {
                row = new TableRow();
                cell = new TableCell();

                lblAssetModel = new Label();
                lblAssetModel.Text = "Model:";

                cell.Controls.Add(lblAssetModel);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetModel = new Literal();
                txtAssetModel.Text = HttpUtility.HtmlEncode(asset.Model);

                cell.Controls.Add(txtAssetModel);
                row.Cells.Add(cell);
            }

            if ((((int)AssetTypeOptionalFields.Manufacturer) & (int)intOptionalFields) > 0)
            {
                // Slot choice repeated for each later field: two cells adds the middle spacer so
                // the field fills the right half, and five cells adds the full row to the table
                // first.
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();
                lblAssetManufacturer = new Label();
                lblAssetManufacturer.Text = "Manufacturer:";
                cell.Controls.Add(lblAssetManufacturer);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetManufacturer = new Literal();
                txtAssetManufacturer.Text = HttpUtility.HtmlEncode(asset.Manufacturer);

                cell.Controls.Add(txtAssetManufacturer);
                row.Cells.Add(cell);
            }

            if ((((int)AssetTypeOptionalFields.Tag_Number) & (int)intOptionalFields) > 0)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();

                lblAssetTagNum = new Label();
                lblAssetTagNum.Text = "Tag Number:";

                cell.Controls.Add(lblAssetTagNum);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetTagNum = new Literal();
                txtAssetTagNum.Text = HttpUtility.HtmlEncode(asset.TagNumber);

                cell.Controls.Add(txtAssetTagNum);
                row.Cells.Add(cell);
            }

            if ((((int)AssetTypeOptionalFields.Serial_Number) & (int)intOptionalFields) > 0)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();

                lblAssetSerNum = new Label();
                lblAssetSerNum.Text = "Serial Number:";

                cell.Controls.Add(lblAssetSerNum);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetSerNum = new Literal();
                txtAssetSerNum.Text = HttpUtility.HtmlEncode(asset.SerialNumber);

                cell.Controls.Add(txtAssetSerNum);
                row.Cells.Add(cell);
            }

            if ((((int)AssetTypeOptionalFields.Location) & (int)intOptionalFields) > 0)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();

                lblAssetLocation = new Label();
                lblAssetLocation.Text = "Location:";

                cell.Controls.Add(lblAssetLocation);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetLocation = new Literal();
                txtAssetLocation.Text = HttpUtility.HtmlEncode(asset.Location);

                cell.Controls.Add(txtAssetLocation);
                row.Cells.Add(cell);
            }

            if ((((int)AssetTypeOptionalFields.Purchase_Date) & (int)intOptionalFields) > 0)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();
                lblAssetPurchaseDate = new Label();
                lblAssetPurchaseDate.Text = "Purchase Date:";

                cell.Controls.Add(lblAssetPurchaseDate);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();

                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetPurchaseDate = new Literal();
                // A PurchaseDate equal to DateTime.MinValue is shown as a non-breaking space;
                // other dates use the current culture's short date pattern.
                if (asset.PurchaseDate != DateTime.MinValue)
                    txtAssetPurchaseDate.Text = asset.PurchaseDate.ToShortDateString();
                else
                    txtAssetPurchaseDate.Text = "&nbsp;";
                cell.Controls.Add(txtAssetPurchaseDate);
                row.Cells.Add(cell);
            }

            // Maintenance and warranty dates depend on the type's Track flags rather than on the
            // optional-field bits, but use the same slot logic.
            if (trackMaint == true)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();

                lblAssetMED = new Label();
                // Label.Text is written as raw markup, so the &nbsp; entities keep the label on
                // one line.
                lblAssetMED.Text = "Maintenance&nbsp;Expiration&nbsp;Date:";

                cell.Controls.Add(lblAssetMED);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetMED = new Literal();

                if (asset.MaintenanceEndDate != DateTime.MinValue)
                    txtAssetMED.Text = asset.MaintenanceEndDate.ToShortDateString();
                else
                    txtAssetMED.Text = "&nbsp;";
                cell.Controls.Add(txtAssetMED);
                row.Cells.Add(cell);
            }

            if (trackWarranty == true)
            {
                if (row == null)
                    row = new TableRow();
                else if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.Width = 1;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                else if (row.Cells.Count == 5)
                {
                    this.tblAsset.Rows.Add(row);
                    row = new TableRow();
                }

                cell = new TableCell();

                lblAssetWED = new Label();
                lblAssetWED.Text = "Warranty&nbsp;Expiration&nbsp;Date:";

                cell.Controls.Add(lblAssetWED);
                cell.Wrap = false;
                cell.Width = Unit.Percentage(20);
                row.Cells.Add(cell);

                cell = new TableCell();
                cell.Wrap = false;
                cell.Width = Unit.Percentage(30);

                txtAssetWED = new Literal();
                if (asset.WarrantyEndDate != DateTime.MinValue)
                    txtAssetWED.Text = asset.WarrantyEndDate.ToShortDateString();
                else
                    txtAssetWED.Text = "&nbsp;";
                cell.Controls.Add(txtAssetWED);
                row.Cells.Add(cell);
            }
            if (row != null)
            {
                // A row holding only its left half gets one cell spanning the three remaining
                // columns, so it lines up with the five-column rows.
                if (row.Cells.Count == 2)
                {
                    cell = new TableCell();
                    cell.ColumnSpan = 3;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }
                this.tblAsset.Rows.Add(row);
            }

            // Owners come after the field rows and before the separator, using the flags held in
            // m_AssetOptionalFields.
            this.LoadOwners(asset.Owners);

            // Blank separator spanning all five columns between assets; LoadAssetFieldValues
            // removes the last one after the loop.
            row = new TableRow();
            cell = new TableCell();
            cell.ColumnSpan = 5;
            cell.Text = "&nbsp;";
            row.Cells.Add(cell);

            this.tblAsset.Rows.Add(row);
        }
        /// <summary>
        /// Adds owner rows only when the Owner bit is set. The first row holds the Owners: label,
        /// each owner takes a cell spanning four columns, and when the current row already has two
        /// cells it is added to the table and a new row starts with a blank first cell. Owners A, B
        /// and C give Owners: with A, blank with B, blank with C.
        /// </summary>
        private void LoadOwners(CustomerCollection owners)
        {
            TableRow row = null;
            TableCell cell = null;

            if ((((int)AssetTypeOptionalFields.Owner) & m_AssetOptionalFields) > 0)
            {
                row = new TableRow();
                cell = new TableCell();

                lblAssetOwner = new Label();
                lblAssetOwner.Text = "Owners:";

                cell.Controls.Add(lblAssetOwner);
                cell.Wrap = false;
                row.Cells.Add(cell);

                foreach (Customer owner in owners)
                {
                    string strOwner = owner.DisplayName;
                    // Two cells means the row already holds a label or blank plus one owner, so
                    // each owner ends up on its own row.
                    if (row.Cells.Count >= 2)
                    {
                        this.tblAsset.Rows.Add(row);
                        row = new TableRow();

                        cell = new TableCell();
                        cell.Text = "&nbsp;";
                        row.Cells.Add(cell);
                    }

                    cell = new TableCell();
                    cell.Wrap = false;
                    cell.ColumnSpan = 4;

                    txtAssetOwner = new Literal();
                    txtAssetOwner.Text = HttpUtility.HtmlEncode(strOwner);

                    cell.Controls.Add(txtAssetOwner);
                    row.Cells.Add(cell);

                }
                // Only the label cell is present when the owner collection is empty; the
                // four-column padding keeps the row five columns wide.
                if (row.Cells.Count == 1)
                {
                    cell = new TableCell();
                    cell.ColumnSpan = 4;
                    cell.Text = "&nbsp;";
                    row.Cells.Add(cell);
                }

                this.tblAsset.Rows.Add(row);
            }
        }
        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached to the Load event
        /// before the control moves on through its life cycle.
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
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
