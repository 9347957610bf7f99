/*
 * Loads one asset record, either existing by its ID or new, shows its fields across tabbed page
 * views and saves edits through the asset service. Page_Load runs a fixed sequence on every
 * request: the first-request or postback branch sets the read-only flag and owners, InitUI builds
 * the optional-field table and tab visibility from the asset type, and then menus, group lists,
 * tab selection and access keys follow. CurrentAsset is loaded at most once per request and keeps
 * the hidden txtID in step, so a postback reloads the same record by that ID. Group membership
 * state survives postbacks in ViewState. btnSubmit_Click copies the form back with
 * LoadAssetFromUI, saves the asset, then relinks the configuration item and writes purchase
 * history.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Exceptions;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Web;
using Fenvolia.Web.UI.WebControls;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public partial class AssetPage : BanneredPageBase
    {
        #region Constants

        /// <summary>
        /// Templates for audit-history text, filled with string.Format; they carry inline HTML
        /// markup such as bold tags, so any value placed in them lands inside markup.
        /// </summary>
        private const string AUDIT_HISTORY_NEW_ASSET = "This Asset was created by {0} on {1}.";
        private const string AUDIT_HISTORY_NEW_ASSET_FROM_PURCHASE = "- New asset created from {0} {1}.";
        private const string AUDIT_HISTORY_CHANGE = "- {0} changed <b>From:</b> {1} <b>To:</b> {2}.";
        private const string AUDIT_HISTORY_REMOVED = "- {0} is not used on new asset type. Its value <b>was:</b> {1}.";
        private const string AUDIT_HISTORY_REMOVE_FROM_GROUP = "- Removed from group: {0}.";
        private const string AUDIT_HISTORY_ADDED_TO_GROUP = "- Added to group: {0}.";

        /// <summary>
        /// CSS class given to every text box that InitOptionalFields builds at run time.
        /// </summary>
        private const string TEXTFIELDCSS = "fieldText";
        #endregion

        #region Fields
        /// <summary>
        /// Set in InitUI when the asset type notifies the asset owner. InitUI runs in Page_Load,
        /// before postback click handlers, so btnSubmit_Click sees the value for the current type.
        /// </summary>
        private bool requireOwner = false;
        /// <summary>
        /// Set by HandlePageLoad or HandlePostBack and read by InitUI, InitOptionalFields and
        /// ConfigureOwnerDisplay, so it must be decided before InitUI runs in Page_Load.
        /// </summary>
        private bool readOnly = false;
        /// <summary>
        /// Cache behind CurrentAsset. The page object is rebuilt for each request, so the asset is
        /// loaded again on every request.
        /// </summary>
        private Asset _currentAsset;
        /// <summary>
        /// Filled by LoadAssetFromUI with the id and name of each selected group; after a
        /// successful save it replaces PreviousGroups.
        /// </summary>
        private Dictionary<int, string> _currentGroups;
        /// <summary>
        /// Cache behind SourcePurchase; stays null until that property is first read.
        /// </summary>
        private Purchase sourcePurchase;
        #endregion

        #region Properties
        /// <summary>
        /// Loads the asset at most once per request. It never returns null through the getter; a
        /// load failure leaves the request on the error page.
        /// </summary>
        public Asset CurrentAsset
        {
            get
            {
                if (_currentAsset == null)
                {
                    try
                    {
                        // The load span lists the related data to fetch with the asset: groups and
                        // their access lists, owners with names, emails and companies, all type
                        // properties, company names, the sync definition's fields and the
                        // configuration item name. Later code reads these without further loads.
                        AssetLoadSpan ls = new AssetLoadSpan(true);
                        ls.Groups.Load = true;
                        ls.Groups.Name.Load = true;
                        ls.Groups.GroupType.Load = true;
                        ls.Groups.GroupsWithAccess.Load = true;
                        ls.Owners.DisplayName.Load = true;
                        ls.Owners.EmailAddress.Load = true;
                        ls.Owners.Company.Name.Load = true;
                        ls.Owners.Company.Load = true;
                        ls.Owners.Load = true;
                        ls.Type.LoadAllProperties();
                        ls.Type.Load = true;
                        ls.Companies.Name.Load = true;
                        ls.RDBIntegrationDefinition.Label.Load = true;
                        ls.RDBIntegrationDefinition.MappedColumns.Load = true;
                        ls.RDBIntegrationDefinition.Active.Load = true;
                        ls.RDBIntegrationDefinition.MapAssetOwner.Load = true;
						ls.AssociatedConfigurationItem.Name.Load = true;

                        // On postback the id comes from the hidden txtID rather than the query
                        // string, so an asset saved during this session (its new id is written
                        // back after save) keeps being edited under that id.
                        if (IsPostBack)
                        {
                            int AssetID = GetIntFieldValue(txtID);
                            // Id 0 means the asset has not been saved yet, so it is built in
                            // memory with the load span instead of being fetched.
                            if (AssetID == 0)
                            {
                                _currentAsset = new Asset(AssetID, ls);
                            }
                            else
                            {
                                _currentAsset = AssetService.Get(AssetID, ls);
                            }
                        }
                        else
                        {
                            // First request: int.Parse throws on a non-numeric ID, and that
                            // exception is caught below and sent to the error page.
                            if (Request.QueryString["ID"] != null)
                            {
                                _currentAsset = AssetService.Get(int.Parse(Request.QueryString["ID"]), ls);
                            }
                            else
                            {
                                // Means this is an new Asset
                                _currentAsset = new Asset(0, ls);
                            }
                        }
                        // Writes the id back so the next postback finds the same record; for a new
                        // asset this is 0.
                        txtID.Value = _currentAsset.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Asset Record", ex);
                        gex.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                        if (this.Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Asset Identifier", txtID.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Asset Identifier", Request.QueryString["ID"]);
                        }
                        Fenvolia.Exceptions.ExceptionManager.Publish(gex);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return _currentAsset;
            }
            // Assigning also refreshes txtID so postbacks follow the assigned asset; assigning
            // null leaves txtID unchanged.
            set
            {
                _currentAsset = value;
                if (_currentAsset != null)
                {
                    txtID.Value = _currentAsset.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Built only when both purchaseId and purchaseNumber are in the query string; otherwise an
        /// empty Purchase is returned. btnSubmit_Click writes purchase history only when this
        /// object reports IsNew as false.
        /// </summary>
        public Purchase SourcePurchase
        {
            get
            {
                if(sourcePurchase == null)
                {
                    if(Page.Request.QueryString["purchaseId"] != null &&
                        Page.Request.QueryString["purchaseNumber"] != null)
                    {
                        sourcePurchase = new Purchase(int.Parse(Page.Request.QueryString["purchaseId"]));
                        sourcePurchase.Number = Page.Request.QueryString["purchaseNumber"];
                        // Marks the approval flags to be loaded with the purchase, alongside the
                        // id and number that are set directly.
                        sourcePurchase.LoadSpan.IsPendingApproval.Load = true;
                        sourcePurchase.LoadSpan.ApprovalState.Load = true;
                    }
                    else
                    {
                        sourcePurchase = new Purchase();
                    }
                }
                return sourcePurchase;
            }
        }
        #endregion
        
        #region Event Handlers
        /// <summary>
        /// Inserts the page's own stylesheet link at position 0 of the head, ahead of other head
        /// content. Page.Header is null unless the head tag runs at the server, so the method
        /// throws early with a clear message in that case.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }
            LiteralControl cssIncludeTag =
                new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                ResolveUrl("Asset.aspx.css"), Environment.NewLine));
            Page.Header.Controls.AddAt(0, cssIncludeTag);

            base.OnInit(e);
        }
        /// <summary>
        /// The order matters: the branch that sets readOnly must run before InitUI, because InitUI
        /// builds the detail controls as enabled or disabled from that flag. Owners are loaded into
        /// uxOwners only on the first request; on postback only the owner control's add and remove
        /// links are reconfigured.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                HandlePostBack();
                ConfigureOwnerDisplay();
            }
            else
            {
                HandlePageLoad();
                LoadOwners();
            }

            // InitUI recreates the optional detail controls with the same IDs on every request.
            // This lets the values posted for them be read later in the save handler.
            InitUI();

            InitMenus();
            LoadGroups();
            UpdateTabDisplay();
            AdjustSectionAccessKeys();
        }

        /// <summary>
        /// Gives visible tabs keyboard access keys in display order: positions 1 to 9 get their
        /// digit, the 10th gets "0", the 11th "Q" and the 12th "W". Further tabs get no key. Hidden
        /// tabs are skipped, so with tabs 0, 2 and 3 visible the keys are 1, 2 and 3.
        /// </summary>
        private void AdjustSectionAccessKeys()
        {
            int visibleTabCount = 0;
            foreach (Telerik.Web.UI.RadTab tab in uxRadTabStrip.Tabs)
            {
                if (tab.Visible)
                {
                    visibleTabCount++;
                    if (visibleTabCount < 10)
                    {
                        tab.AccessKey = visibleTabCount.ToString();
                    }
                    else if (visibleTabCount == 10)
                    {
                        tab.AccessKey = "0";
                    }
                    else if (visibleTabCount == 11)
                    {
                        tab.AccessKey = "Q";
                    }
                    else if (visibleTabCount == 12)
                    {
                        tab.AccessKey = "W";
                    }
                }
            }
        }

        /// <summary>
        /// Copies every form control into CurrentAsset before a save. It throws FormatException on
        /// a bad date, number, GUID or type id, and btnSubmit_Click catches that and shows a date
        /// alert without saving.
        /// </summary>
        private void LoadAssetFromUI()
        {
            CurrentAsset.Name = txtAssetName.Value;
            CurrentAsset.Type = new AssetType(int.Parse(this.txtTypeID.Value));
            CurrentAsset.Guid = new Guid(txtGUID.Value);
            

            // An empty box or "0" both give 0. Any other non-numeric text makes int.Parse throw.
            if (txtInventoryAssetID.Value != string.Empty && int.Parse(txtInventoryAssetID.Value) != 0)
            {
                CurrentAsset.InventoryAssetID = int.Parse(txtInventoryAssetID.Value);
            }
            else
            {
                CurrentAsset.InventoryAssetID = 0;
            }

            // Unit fields apply only to inventory types when the license is not
            // asset-management-only, which is the same test HandlePageLoad uses to fill them.
            // Otherwise the unit count, cost price and label are cleared.
            if (CurrentAsset.Type.IsInventoryType && (!Config.SysConfig.License.IsAssetManagementOnly))
            {
                // The count is captured before it is overwritten so the code below can detect a
                // move back above the low-unit threshold.
                decimal oldUnitCount = CurrentAsset.UnitCount;

                // An empty numeric box has a null value, which is stored as 0.
                CurrentAsset.UnitCount = uxRadNumericTextBox_UnitCount.Value == null ? 0 : (decimal)uxRadNumericTextBox_UnitCount.Value;
                CurrentAsset.ItemCostPrice = uxRadNumericTextBox_ItemsCostPrice.Value == null ? 0 : (decimal)uxRadNumericTextBox_ItemsCostPrice.Value;
                CurrentAsset.ItemListPrice = uxRadNumericTextBox_ItemsListPrice.Value == null ? 0 : (decimal)uxRadNumericTextBox_ItemsListPrice.Value;
                CurrentAsset.UnitLabel = uxTextBox_UnitLabel.Text;

                // Re-arms the low-count notice only when one was already sent, the old count was
                // at or below the threshold, and the new count is above it. With threshold 5,
                // going from 3 to 10 clears the flag so a later drop can notify again; going from
                // 3 to 4 leaves it set.
                if (CurrentAsset.LowUnitCountNotifSent && oldUnitCount <= CurrentAsset.Type.LowUnitThreshold 
                    && CurrentAsset.UnitCount > CurrentAsset.Type.LowUnitThreshold)
                {
                    CurrentAsset.LowUnitCountNotifSent = false;
                }
            }
            else
            {
                CurrentAsset.UnitCount = 0;
                CurrentAsset.ItemCostPrice = 0;
                CurrentAsset.UnitLabel = string.Empty;
            }
            

            //************** Optional Fields *****************
            if (txtManufacturer != null)
            {
                CurrentAsset.Manufacturer = txtManufacturer.Text;
            }
            else
            {
                CurrentAsset.Manufacturer = string.Empty;
            }

             
            if(txtModel != null)
            {
                CurrentAsset.Model = txtModel.Text;
            }
            else
            {
                CurrentAsset.Model = string.Empty;
            }


            if(txtTag != null)
            {
                CurrentAsset.TagNumber = txtTag.Text;
            }
            else
            {
                CurrentAsset.TagNumber = string.Empty;
            }


            if(txtSerial != null)
            {
                CurrentAsset.SerialNumber = txtSerial.Text;
            }
            else
            {
                CurrentAsset.SerialNumber = string.Empty;
            }

            if(txtLocation != null)
            {
                CurrentAsset.Location = txtLocation.Text;
            }
            else
            {
                CurrentAsset.Location = string.Empty;
            }

            // Owners are taken only when the Owners page is shown, which means the type has the
            // Owner optional field. Otherwise owners and companies are cleared. At most one
            // company is kept, and only if it is not new.
            if (uxPageView_Owners.Visible)
            {
                CurrentAsset.Owners = uxOwners.CurrentOTN;

                CompanyCollection ccTmp = new CompanyCollection();
                if (!uxOwners.CurrentCompany.IsNew)
                {
                    ccTmp.Add(uxOwners.CurrentCompany);
                }
                CurrentAsset.Companies = ccTmp;
            }
            else
            {
                CurrentAsset.Owners = new CustomerCollection();
                CurrentAsset.Companies = new CompanyCollection();
            }

            // A blank date box becomes DateTime.MinValue, which the rest of the page treats as "no
            // date". DateTime.Parse follows the current culture and throws FormatException on text
            // it cannot read.
            DateTime tmpDate = DateTime.MinValue;
            if (txtPDate != null)
            {
                if (!(txtPDate.Text.Trim().Equals("")))
                {
                    tmpDate = DateTime.Parse(txtPDate.Text.Trim());
                }
            }
            CurrentAsset.PurchaseDate = tmpDate;

            tmpDate = DateTime.MinValue;
            if (txtWarExp != null)
            {
                if (!(txtWarExp.Text.Trim().Equals("")))
                {
                    tmpDate = DateTime.Parse(txtWarExp.Text.Trim());
                }
            }
            CurrentAsset.WarrantyEndDate = tmpDate;

            tmpDate = DateTime.MinValue;
            if (txtMainExp != null)
            {
                if (!(txtMainExp.Text.Trim().Equals("")))
                {
                    tmpDate = DateTime.Parse(txtMainExp.Text.Trim());
                }
            }
            CurrentAsset.MaintenanceEndDate = tmpDate;

            // Comments are kept only when the comments table is shown; otherwise an empty string
            // is stored.
            string comment = string.Empty;
            if (tblComments.Visible)
            {
                comment = txtComments.Value;
            }

            CurrentAsset.Comments = comment;

            // Only a new asset is stamped as direct entry. Existing assets keep the source they
            // were created with, such as an RDB sync.
            if (CurrentAsset.IsNew)
            {
                CurrentAsset.Source = AssetSource.DirectEntry;
            }

            // Group membership comes from the selected items of lbMembership. _currentGroups
            // mirrors the ids and names so PreviousGroups can be replaced after the save;
            // Dictionary.Add throws if the same id appears twice.
            GroupCollection groups = new GroupCollection();
            _currentGroups = new Dictionary<int, string>();
            // The span loads only the name, so each Group here is an id reference carrying its
            // display name.
            GroupLoadSpan groupLs = new GroupLoadSpan(false);
            groupLs.Name.Load = true;

            foreach (ListItem li in lbMembership.Items)
            {
                if (li.Selected)
                {
                    groups.Add(new Group(int.Parse(li.Value), groupLs));
                    _currentGroups.Add(int.Parse(li.Value), li.Text);
                }
            }

            CurrentAsset.Groups = groups;
        }
        /// <summary>
        /// Runs only on the first request. It checks permissions and fills the hidden fields that
        /// later postbacks read back. DenyPermission ends the response, so nothing after a denial
        /// runs.
        /// </summary>
        private void HandlePageLoad()
        {
            //By Default we hide the help
            uxDiv_Help.Visible = !Config.SysConfig.License.IsAssetManagementOnly;

            if (!CurrentAsset.IsNew)
            {
                // Viewing an existing asset needs both the Asset_View role and group access to
                // this particular asset.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_View)
                    || !CurrentRepProxyService.HasGroupAccess(this.CurrentAsset))
                {
                    //denied permission
                    DenyPermission();
                }

                // Without Asset_Edit the page stays viewable but readOnly makes InitUI build
                // disabled controls.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
                {
                    //Read-Only
                    readOnly = true;
                }

                // The hidden fields carry the id, type id, GUID and inventory id across postbacks.
                // CurrentAsset and LoadAssetFromUI read them back.
                txtID.Value = CurrentAsset.Identifier.ToString();
                txtAssetName.Value = CurrentAsset.Name;
                txtTypeID.Value = CurrentAsset.Type.Identifier.ToString();
                txtType.Text = CurrentAsset.TypeDisplayName;
                txtGUID.Value = CurrentAsset.Guid.ToString();
                txtComments.Value = CurrentAsset.Comments;
                txtInventoryAssetID.Value = CurrentAsset.InventoryAssetID.ToString();

                // Same inventory test as LoadAssetFromUI. The numeric boxes take doubles, so the
                // stored decimals are cast here and cast back on save.
                if (CurrentAsset.Type.IsInventoryType && (!Config.SysConfig.License.IsAssetManagementOnly))
                {
                    uxRadNumericTextBox_UnitCount.Value = (double)CurrentAsset.UnitCount;
                    uxRadNumericTextBox_ItemsCostPrice.Value = (double)CurrentAsset.ItemCostPrice;
                    uxRadNumericTextBox_ItemsListPrice.Value = (double)CurrentAsset.ItemListPrice;
                    uxTextBox_UnitLabel.Text = CurrentAsset.UnitLabel;
                }
                else
                {
                    uxRadNumericTextBox_UnitCount.Value = 0;
                    uxRadNumericTextBox_ItemsCostPrice.Value = 0;
                    uxRadNumericTextBox_ItemsListPrice.Value = 0;
                    uxTextBox_UnitLabel.Text = string.Empty;
                }
                // Counts and prices need their own Asset_Edit_Used_Count role, separate from
                // Asset_Edit. The unit label follows the unit count box's enabled state.
                uxRadNumericTextBox_UnitCount.Enabled = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit_Used_Count);
                uxRadNumericTextBox_ItemsCostPrice.Enabled = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit_Used_Count);
                uxRadNumericTextBox_ItemsListPrice.Enabled = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit_Used_Count);
                uxTextBox_UnitLabel.Enabled = uxRadNumericTextBox_UnitCount.Enabled;

                // Load the associated audit history
                uxRadTabStrip.Tabs[1].Visible = true;
                // Tab indexes are fixed and paired with page views: 1 is history, 2 owners, 3
                // service contracts, 4 custom fields, and 7 and 8 are the scan views. Reordering
                // the tabs in markup breaks every index used in this page.
                uxPageView_History.Visible = true;

				// The link opens the item in a new window. The hidden field holds its id, which
				// btnSubmit_Click compares with the stored item to detect a change.
				uxLinkButton_AssociatedConfigurationItem.Text = CurrentAsset.AssociatedConfigurationItem.Name;
				uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;", CurrentAsset.AssociatedConfigurationItem.Identifier);
				
				uxHiddenField_ConfigurationItemIdentifier.Value = CurrentAsset.AssociatedConfigurationItem.Identifier.ToString();

                // Read-only users see a plain label instead of the control for choosing another
                // configuration item.
                if(readOnly)
                {
					uxLabel_AssociatedConfigurationItem.Visible = true;
					uxLinkButton_AssociatedConfigurationItemSelect.Visible = false;
                }
            }
            else
            {
                //Get Asset Type from QueryString
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
                {
                    //denied permission
                    DenyPermission();
                }

                // A new asset needs a type. Without AssetTypeID the user is sent to the type
                // chooser. A non-numeric value makes int.Parse throw here, which is not caught.
                string strTypeID = Request.QueryString["AssetTypeID"];

                if (strTypeID != null && strTypeID != string.Empty)
                {
                    CurrentAsset.Type = new AssetType(int.Parse(strTypeID));
                    txtTypeID.Value = CurrentAsset.Type.Identifier.ToString();
                }
                else
                {
                    Response.Redirect("dialogs/SelectAssetType.aspx?Action=NewAsset", true);
                }

                // CustomerID may hold one id or a comma-separated list. The owners found are
                // written back to txtCustomerID in the same comma format.
                string strCustomerID = Request.QueryString["CustomerID"];

                if (!string.IsNullOrEmpty(strCustomerID))
                {
                    CurrentAsset.Owners = ParseOwnerList(strCustomerID);
                    txtCustomerID.Value = this.GenerateOwnerList(CurrentAsset.Owners);
                }

                // The GUID is created before the first save because InitUI keys the attachments
                // frame on txtGUID, so attachments can be added to an unsaved asset. The hidden
                // field keeps the same GUID across postbacks.
                CurrentAsset.Guid = Guid.NewGuid();
                txtGUID.Value = CurrentAsset.Guid.ToString();

                // Do not load the associated audit history
                uxRadTabStrip.Tabs[1].Visible = false;
                uxPageView_History.Visible = false;
            }
        }

        /// <summary>
        /// On postback only the read-only flag is recomputed. A new asset is never read-only here;
        /// creating one was already permission-checked on the first request.
        /// </summary>
        private void HandlePostBack()
        {
            if (!CurrentAsset.IsNew && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
            {
                //Read-Only
                readOnly = true;
            }
        }

        /// <summary>
        /// Joins owner ids with commas and removes the trailing comma. Owners 4 and 9 give "4,9";
        /// an empty collection gives an empty string.
        /// </summary>
        private string GenerateOwnerList(Fenvolia.cSupport.Entities.Collections.CustomerCollection OwnersToParse)
        {
            StringBuilder sb = new StringBuilder();

            if (OwnersToParse.Count > 0)
            {
                foreach (Fenvolia.cSupport.Entities.Customer cust in OwnersToParse)
                {
                    sb.Append(cust.Identifier);
                    sb.Append(",");
                }

                sb.Remove(sb.ToString().LastIndexOf(","), 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns a comma-separated id list into loaded customers. "3,7" gives two lookups. Any
        /// failure, such as "3," producing an empty id or a missing customer, is published and
        /// redirected to the error page.
        /// </summary>
        private CustomerCollection ParseOwnerList(string strCustomerID)
        {
            CustomerCollection OwnerCollectionToReturn = new CustomerCollection();
            try
            {
                CustomerLoadSpan custOwnerLs = new CustomerLoadSpan(false);
                custOwnerLs.DisplayName.Load = true;
                custOwnerLs.EmailAddress.Load = true;
                custOwnerLs.Company.Name.Load = true;

                if (strCustomerID.Contains(","))
                {
                    char[] delimiter = new char[] { ',' };
                    string[] CustomerIdList = strCustomerID.Split(delimiter);
                    foreach (string CustomerID in CustomerIdList)
                    {
                        Customer TempOwner = CustomerService.Get(int.Parse(CustomerID), custOwnerLs);
                        OwnerCollectionToReturn.Add(TempOwner);
                    }
                }
                else
                {
                    Customer TempOwner = CustomerService.Get(int.Parse(strCustomerID), custOwnerLs);
                    OwnerCollectionToReturn.Add(TempOwner);
                }
                return OwnerCollectionToReturn;
            }
            catch (Exception ex)
            {
                FenvoliaException gex = new FenvoliaException("Unable to load the specified Customer Record", ex);
                gex.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                gex.AdditionalInformation.Add("Customer Identifier", strCustomerID);
                Fenvolia.Exceptions.ExceptionManager.Publish(gex);
                Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                // Needed so that every code path returns a value; the redirect ends the response
                // before this line runs.
                return OwnerCollectionToReturn;
            }
        }
        
        /// <summary>
        /// First request: binds every asset group this representative may see to lbMembership, then
        /// splits the groups into the member list and the non-member list. Postback: rebuilds both
        /// visible lists from the selection posted in lbMembership. PendingDeletion ids are kept in
        /// ViewState for that postback pass.
        /// </summary>
        private void LoadGroups()
        {
            if (!IsPostBack)
            {
                GroupLoadSpan gls = new GroupLoadSpan(false);
                gls.Name.Load = true;
                gls.PendingDeletion.Load = true;
                gls.GroupType.Load = true;
                gls.GroupsWithAccess.Load = true;

              

                GroupCollection Groups = new GroupCollection();
                Groups = GroupCollectionService.GetAssetGroups(gls ,true);

               
                GroupCollection groupsToRemove = new GroupCollection();
                foreach (Group gp in Groups)
                {
                    bool foundAccessMatch = false;

                    // A group with an access list is kept only if the representative belongs to at
                    // least one group on that list. A group with an empty access list is visible
                    // to everyone.
                    if (gp.GroupsWithAccess.Count > 0)
                    {
                        //Must remove the Group if it has Groups with Access and it has no matching Groups with access -  
                        //we will allow a match on any given group for now, but we load all the Access Lists to enable in the future
                        //a specific match feature
                        foreach (Group access in CurrentRepProxyService.SupportRepresentative.Groups)
                        {
                            if (gp.GroupsWithAccess.Contains(access))
                            {
                                foundAccessMatch = true;
                                break;
                            }
                        }

                        if (!foundAccessMatch)
                        {
                            groupsToRemove.Add(gp);
                        }
                    }
                }

                // Removal happens in a second loop because removing inside the first foreach would
                // change the collection while it is being enumerated.
                foreach (Group gp in groupsToRemove)
                {
                    Groups.Remove(gp);
                }

                lbMembership.DataSource = Groups;
                lbMembership.DataTextField = "Name";
                lbMembership.DataValueField = "Identifier";
                lbMembership.DataBind();

                // Pending-deletion ids go to ViewState so that postbacks can still keep these
                // groups out of the non-member list.
                foreach (Group g in Groups)
                {
                    if (g.PendingDeletion)
                    {
                        GroupsPendingDeletion.Add(g.Identifier);
                    }
                }

                // For a saved asset, its current groups fill the member display and
                // PreviousGroups. On the first request PreviousGroups starts empty in ViewState,
                // so Add does not meet an existing key.
                if (!CurrentAsset.IsNew)
                {
                    GroupCollection gc = GroupCollectionService.GetGroupsForMember(CurrentAsset, gls);
                    lbMembershipDisplay.DataSource = gc;
                    lbMembershipDisplay.DataTextField = "Name";
                    lbMembershipDisplay.DataValueField = "Identifier";
                    lbMembershipDisplay.DataBind();

                    foreach (Group gp in gc)
                    {
                        this.PreviousGroups.Add(gp.Identifier, gp.Name);
                    }

                    foreach (Group gp in Groups)
                    {
                        // The non-member list holds visible groups the asset is not in, leaving
                        // out groups pending deletion so they cannot be newly joined.
                        if (!gc.Contains(gp) && !gp.PendingDeletion)
                        {
                            lbNoMembership.Items.Add(new ListItem(gp.Name, gp.Identifier.ToString()));
                        }
                    }

                    // Readonly enforcement
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
                    {
                        lbNoMembership.Enabled = false;
                        lbMembershipDisplay.Enabled = false;
                    }
                }
                else
                {
                    foreach (Group gp in Groups)
                    {
                        if (!gp.PendingDeletion)
                        {
                            this.lbNoMembership.Items.Add(new ListItem(gp.Name, gp.Identifier.ToString()));
                        }
                    }

                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
                    {
                        //Read-Only
                        lbNoMembership.Enabled = false;
                        lbMembershipDisplay.Enabled = false;
                    }
                }
            }
            else
            {
                // Both lists are cleared first; otherwise items restored from ViewState would be
                // duplicated by the loop.
                lbMembershipDisplay.Items.Clear();
                lbNoMembership.Items.Clear();

                foreach (ListItem item in this.lbMembership.Items)
                {
                    if (item.Selected)
                    {
                        lbMembershipDisplay.Items.Add(item);
                    }
                    else
                    {
                        // A pending-deletion group still shows as a member when selected, but is
                        // not offered again once unselected.
                        if (!GroupsPendingDeletion.Contains(int.Parse(item.Value)))
                        {
                            this.lbNoMembership.Items.Add(item);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Called only on the first request. For a saved asset it shows the stored owners and first
        /// company, and writes their ids to txtCustomerID, which the "Asset Same Owners" menu item
        /// depends on. For a new asset it shows owners taken from the query string, if any.
        /// </summary>
        private void LoadOwners()
        {
            CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
            customerLoadSpan.FirstName.Load = true;
            customerLoadSpan.LastName.Load = true;
            customerLoadSpan.EmailAddress.Load = true;
            customerLoadSpan.Company.Name.Load = true;

            if (CurrentAsset != null && !CurrentAsset.IsNew)
            {
                //In the else case because the Owners have been loaded already in the loadAsset if 
                //an asset was not new

                ConfigureOwnerDisplay();
                uxOwners.CurrentOTN = CurrentAsset.Owners;
                // Only the first company is shown. An empty list yields a new Company, which
                // LoadAssetFromUI skips on save because it IsNew.
                uxOwners.CurrentCompany = CurrentAsset.Companies.Count > 0 ? CurrentAsset.Companies[0] : new Company();
                txtCustomerID.Value = GenerateOwnerList(CurrentAsset.Owners);
            }
            else 
            {
                ConfigureOwnerDisplay();
                if (CurrentAsset.Owners.Count != 0)
                {
                    uxOwners.CurrentOTN = CurrentAsset.Owners;
                }
                else
                {   
                    uxOwners.CurrentOTN = new CustomerCollection();
                }
            }
        }

        /// <summary>
        /// Runs on every request. The asset type is rebuilt from the hidden type id, so the type
        /// chosen on the first request decides the layout on later postbacks.
        /// </summary>
        private void InitUI()
        {
            if (this.txtTypeID.Value != null && txtTypeID.Value != string.Empty)
            {
                CurrentAsset.Type = new AssetType(int.Parse(txtTypeID.Value));
                txtType.Text = CurrentAsset.Type.Type;
            }

            //Set Up optional fields
            InitOptionalFields((AssetTypeOptionalFields)CurrentAsset.Type.OptionalFields,
                CurrentAsset.Type.TrackMaintenance, CurrentAsset.Type.TrackWarranty);

			uxTable_AssociatedItem.Visible = Config.SysConfig.Global.UseCMDB;

            // Same inventory-and-license test used for the unit fields.
            uxTable_Parts.Visible = CurrentAsset.Type.IsInventoryType && !Config.SysConfig.License.IsAssetManagementOnly;

			uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Asset;
            
            //If there are no details, hide the tab.
            if (tblDetails.Rows.Count == 0 && !uxTable_Parts.Visible && !tblComments.Visible && !uxTable_AssociatedItem.Visible)
            {
                //Details Section
                uxRadTabStrip.FindTabByText("Details").Visible = false;
            }
            else
            {
                uxRadTabStrip.FindTabByText("Details").Visible = true;
            }

            //Check if we have an owner at all
            if ((CurrentAsset.Type.TrackMaintenance && (CurrentAsset.Type.MaintenanceWhoToNotify & (int)Fenvolia.cSupport.Enums.ToNotify.ASSET_OWNER) > 0) ||
                (CurrentAsset.Type.TrackWarranty && (CurrentAsset.Type.WarrantyWhoToNotify & (int)Fenvolia.cSupport.Enums.ToNotify.ASSET_OWNER) > 0) ||
                (CurrentAsset.Type.IsInventoryType && (CurrentAsset.Type.LowUnitWhoToNotify & (int)Fenvolia.cSupport.Enums.ToNotify.ASSET_OWNER) > 0))
            {
                requireOwner = true;
            }

            // History is loaded only when its view is visible, which happens for saved assets or
            // after a save.
            if (uxPageView_History.Visible)
            {
                LoadAuditHistory();
            }

            // Service contracts need both the full license and the global setting. The viewer gets
            // a bare Asset carrying only the id.
            if(!Config.SysConfig.License.IsAssetManagementOnly && Config.SysConfig.Global.UseServiceContracts)
            {
                uxServiceContractViewer.Container = new Asset(CurrentAsset.Identifier);
                uxRadTabStrip.Tabs[3].Visible = true;
                uxPageView_ServiceContracts.Visible = true;
            }
            else
            {
                uxRadTabStrip.Tabs[3].Visible = false;
                uxPageView_ServiceContracts.Visible = false;
            }

            //this handles the initial population of the iframe
            //postbacks have taken care of elsewhere
            ifraAttachments.Attributes["src"] = "Attachments.aspx?GUID=" + txtGUID.Value;

            // Read-only mode passes the flag to the attachments page and disables the type and
            // name controls. The label texts change to the read-only wording.
            if (readOnly)
            {
                ifraAttachments.Attributes["src"] += "&ReadOnly=True";
                // Convert Controls to readonly...
                lblIDType.Text = "Asset Type:";
                this.txtType.Enabled = false;
                this.txtAssetName.Disabled = true;
                lblScanSourceLink.Text = "Inventory Scan Source:";
            }

            // Check to see if this Asset is a PC
            if (CurrentAsset.Type.IsPcAsset)
            {
                uxRadTabStrip.Tabs[7].Visible = true;
                uxPageView_DynamicAssetScans.Visible = true;

                ifraDynamicAssetScans.Attributes["src"] = "DynamicAssetScans.aspx?assetGUID=" + txtGUID.Value + "&assetTypeID=" + CurrentAsset.Type.Identifier.ToString();

                uxRadTabStrip.Tabs[8].Visible = true;
                uxPageView_InventoryAssetScans.Visible = true;
                ifraInventoryAssetScans.Attributes["src"] = "InventoryAssetScans.aspx?inventoryAssetID=" + CurrentAsset.InventoryAssetID.ToString();
                using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService proxyService = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
                {
                    lblScanSource.InnerText = proxyService.GetMachineNameForScan(CurrentAsset.InventoryAssetID);
                }
            }
            else
            {
				uxRadTabStrip.Tabs[7].Visible = false;
                uxPageView_DynamicAssetScans.Visible = false;
				uxRadTabStrip.Tabs[8].Visible = false;
                uxPageView_InventoryAssetScans.Visible = false;
            }

            
            // The custom fields depend on the type's collection, so they are reloaded after the
            // type is known.
            LoadCustomFields(CurrentAsset.Type.CustomFieldCollectionID);

            //Display the AssetSource entity.
            if (CurrentAsset.IsNew)
            {
                uxLabelAssetSource.Text = "Direct Entry";
            }
            else
            {
                // RDB-synced assets show the definition label, or "Definition Deleted" when the
                // definition is missing or new. An active definition locks the fields it maps.
                if (CurrentAsset.Source == AssetSource.RDBSync)
                {
                    string defName = null;
                    if (CurrentAsset.RDBIntegrationDefinition == null || CurrentAsset.RDBIntegrationDefinition.IsNew)
                    {
                        defName = "Definition Deleted";
                    }
                    else
                    {
                        defName = CurrentAsset.RDBIntegrationDefinition.Label;
                    }
                    uxLabelAssetSource.Text = string.Format("{0} - {1}", CurrentAsset.Source.ToString(), defName);

                    if (CurrentAsset.RDBIntegrationDefinition != null && CurrentAsset.RDBIntegrationDefinition.Active)
                    { 
                        //lock fields that can't be modified because they are being syncronized
                        this.DisableSyncronizedFields();
                    }
                }
                else if (CurrentAsset.Source == AssetSource.Null)
                {
                    uxLabelAssetSource.Text = "Unspecified";
                }
                else
                {
                    uxLabelAssetSource.Text = string.Format("{0}", CurrentAsset.Source.ToString());
                }
            }
        }

        /// <summary>
        /// Locks the fields an active sync definition overwrites. The name is always locked, and
        /// owners are locked when the definition maps them. MappedColumns holds ';'-separated
        /// entries whose second ','-separated part is either a custom field id or a fixed column
        /// name.
        /// </summary>
        private void DisableSyncronizedFields()
        {
            this.txtAssetName.Disabled = true;
            lblAssetName.Enabled = false;

            if (CurrentAsset.RDBIntegrationDefinition.MapAssetOwner)
            {
                this.uxOwners.ShowAddRemoveLinks = false;
                this.uxOwners.DisplayCompany = false;
            }

            // RemoveEmptyEntries drops the empty piece left by a trailing ';'.
            string[] columns = CurrentAsset.RDBIntegrationDefinition.MappedColumns.Split(new char[] { ';' },StringSplitOptions.RemoveEmptyEntries);
            foreach (string column in columns)
            {
                string[] splitColumn = column.Split(new char[] { ',' });

                int customFieldId = 0;
                // A numeric second part names a custom field. For example, "x,42" disables custom
                // field 42, while "x,MFG" falls through to the switch below.
                if (int.TryParse(splitColumn[1], out customFieldId))
                {
                    if (splitColumn.Length > 2)
                    {
                        this.AssetCustomFields.ToggleCustomField(customFieldId, false);
                    }
                    else
                    {
                        this.AssetCustomFields.ToggleCustomField(customFieldId, false);
                    }
                }
                else
                {
                    switch (splitColumn[1])
                    {
                        // Each case checks that the control exists, because only the fields the
                        // type uses were created. Names not listed here are ignored.
                        case "MFG":
                            if (txtManufacturer != null)
                            {
                                this.lblManufacturer.Enabled = false;
                                this.txtManufacturer.Enabled = false;
                            }
                            break;
                        case "MODEL":
                            if (txtModel != null)
                            {
                                this.lblModel.Enabled = false;
                                this.txtModel.Enabled = false;
                            }
                            break;
                        case "LOCATION":
                            if (txtLocation != null)
                            {
                                this.lblLocation.Enabled = false;
                                this.txtLocation.Enabled = false;
                            }
                            break;
                        case "TAG_NUMBER":
                            if (txtTag != null)
                            {
                                this.lblTag.Enabled = false;
                                this.txtTag.Enabled = false;
                            }
                            break;
                        case "SERIAL_NUMBER":
                            if (txtSerial != null)
                            {
                                this.lblSerial.Enabled = false;
                                this.txtSerial.Enabled = false;
                            }
                            break;
                        case "DT_PURCHASE":
                            if (txtPDate != null)
                            {
                                this.lblPDate.Enabled = false;
                                this.txtPDate.Enabled = false;
                            }
                            break;
                        case "DT_WAR_END":
                            if (txtWarExp != null)
                            {
                                this.lblWarExp.Enabled = false;
                                this.txtWarExp.Enabled = false;
                            }
                            break;
                        case "DT_MAINT_END":
                            if (txtMainExp != null)
                            {
                                this.lblMainExp.Enabled = false;
                                this.txtMainExp.Enabled = false;
                            }
                            break;
                        case "COMMENTS":
                            if (tblComments.Visible)
                            {
                                this.txtComments.Disabled = true;
                                this.lblComments.Enabled = false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// When the selected tab has been hidden and its index is below 5, selection moves to a
        /// visible tab. The multipage gets the same index so the tab and its page stay paired. For
        /// example, with tabs 0 and 1 hidden and tab 2 visible, index 2 is selected. Selections at
        /// index 5 or above are left as they are.
        /// </summary>
        private void UpdateTabDisplay()
        {
            int selectedIndex = uxRadTabStrip.SelectedIndex;
            Boolean selectedIndexTabIsVisible = uxRadTabStrip.SelectedTab.Visible;

            if (!selectedIndexTabIsVisible && selectedIndex < 5)
            {
                if (uxRadTabStrip.Tabs[0].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 0;
                    uxRadMultiPage.SelectedIndex = 0;
                }
                else if (!uxRadTabStrip.Tabs[0].Visible &&
                    uxRadTabStrip.Tabs[1].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 1;
                    uxRadMultiPage.SelectedIndex = 1;
                }
                else if (!uxRadTabStrip.Tabs[1].Visible &&
                        uxRadTabStrip.Tabs[2].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 2;
                    uxRadMultiPage.SelectedIndex = 2;
                }
                else if (!uxRadTabStrip.Tabs[2].Visible &&
                        uxRadTabStrip.Tabs[3].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 3;
                    uxRadMultiPage.SelectedIndex = 3;
                }
                else if (!uxRadTabStrip.Tabs[3].Visible &&
                        uxRadTabStrip.Tabs[4].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 4;
                    uxRadMultiPage.SelectedIndex = 4;
                }
                else if (!uxRadTabStrip.Tabs[4].Visible &&
                        uxRadTabStrip.Tabs[5].Visible)
                {
                    uxRadTabStrip.SelectedIndex = 5;
                    uxRadMultiPage.SelectedIndex = 5;
                }  
            }
        }

        /// <summary>
        /// Points the shared history viewer at this asset's audit history and loads it.
        /// btnSubmit_Click calls it again after a save so new entries appear.
        /// </summary>
        private void LoadAuditHistory()
        {
            uxHistoryViewer.EntityIdentifier = CurrentAsset.Identifier;
            uxHistoryViewer.EntityType = SupportedHistoryEntities.Asset;
            uxHistoryViewer.HistoryType = HistoryTypes.AuditHistory;
            uxHistoryViewer.LoadHistory();
        }

        /// <summary>
        /// Rebuilds the custom field editor on every request. It loads the general asset fields
        /// plus the type's own collection, where 0 means none, then the values stored under this
        /// asset id. When no fields result, tab 4 is hidden.
        /// </summary>
        private void LoadCustomFields(int assetTypeCollectionID)
        {
            AssetCustomFields.ClearCustomFields();

            if (!CurrentAsset.IsNew)
            {
                // Only saved assets can be read-only here; a new asset's custom fields stay
                // editable.
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
                {
                    AssetCustomFields.IsReadOnly = true;
                }
            }

            if (CurrentAsset.Type.IsPcAsset == false)
            {
                AssetCustomFields.Height = new Unit(100, UnitType.Percentage);
            }

            AssetCustomFields.UseBorder = false;
            AssetCustomFields.AddCustomFields(CustomCollectionType.ASSETS);

            if (assetTypeCollectionID != 0)
            {
                AssetCustomFields.AddCustomFields(assetTypeCollectionID);
            }

            AssetCustomFields.LoadCustomFields(CurrentAsset.Identifier.ToString(), CustomCollectionType.ASSETS);

            if (AssetCustomFields.GetFieldCount() == 0)
            {
                uxRadTabStrip.Tabs[4].Visible = false;
                uxPageView_CustomFields.Visible = false;
            }
        }

        /// <summary>
        /// Builds the detail table two fields per row. Each field adds a 1% label cell and a 49%
        /// input cell, so a row is full at 4 cells and is flushed when the next field arrives. The
        /// order is Model, Manufacturer, Tag, Serial, Location, Purchase Date, Maintenance,
        /// Warranty. Controls not created stay null, and LoadAssetFromUI and
        /// DisableSyncronizedFields test for that.
        /// </summary>
        private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, bool trackMaint, bool trackWarranty)
        {
            TableRow tr = null;
            TableCell tc = null;

            //Options currently: Model,Manufacturer,Tag#,Serial#,Location,Purchase Date
            if ((intOptionalFields & AssetTypeOptionalFields.Owner) > 0)
            {
                //Owner Section
                uxRadTabStrip.Tabs[2].Visible = true;
                uxPageView_Owners.Visible = true;
            }
            else
            {
                //Hide The Owner Section
                uxRadTabStrip.Tabs[2].Visible = false;
                uxPageView_Owners.Visible = false;
            }

    
            if ((intOptionalFields & AssetTypeOptionalFields.Model) > 0)
            {
                if (tr == null)
                    tr = new TableRow();

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblModel = new Label();
                lblModel.Text = "Model:";
                lblModel.AssociatedControlID = "txtModel";
                tc.Controls.Add(lblModel);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtModel = new TextBox();
                txtModel.ID = "txtModel";
                // Field lengths are capped at 50 characters in the browser.
                txtModel.MaxLength = 50;
                txtModel.Enabled = !readOnly;
                // The initial text comes from the stored asset. Because the box is recreated with
                // the same ID each request, a value posted for it replaces this text before the
                // save handler reads it.
                txtModel.Text = CurrentAsset.Model.ToString();
                txtModel.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtModel);
                tr.Cells.Add(tc);
            }

            if ((intOptionalFields & AssetTypeOptionalFields.Manufacturer) > 0)
            {
                // Same flush rule as every later field: once the current row holds two fields (4
                // cells), it is added to the table and a new row starts.
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblManufacturer = new Label();
                lblManufacturer.Text = "Manufacturer:";
                lblManufacturer.AssociatedControlID = "txtManufacturer";
                tc.Controls.Add(lblManufacturer);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtManufacturer = new TextBox();
                txtManufacturer.ID = "txtManufacturer";
                txtManufacturer.MaxLength = 50;
                txtManufacturer.Enabled = !readOnly;
                txtManufacturer.Text = CurrentAsset.Manufacturer.ToString();
                txtManufacturer.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtManufacturer);
                tr.Cells.Add(tc);
            }

            if ((intOptionalFields & AssetTypeOptionalFields.Tag_Number) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblTag = new Label();
                // The non-breaking space, together with Wrap set to false, keeps the label on one
                // line.
                lblTag.Text = "Tag&nbsp;Number:";
                lblTag.AssociatedControlID = "txtTag";
                tc.Controls.Add(lblTag);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtTag = new TextBox();
                txtTag.ID = "txtTag";
                txtTag.MaxLength = 50;
                txtTag.Enabled = !readOnly;
                txtTag.Text = CurrentAsset.TagNumber.ToString();
                txtTag.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtTag);
                tr.Cells.Add(tc);
            }

            if ((intOptionalFields & AssetTypeOptionalFields.Serial_Number) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblSerial = new Label();
                lblSerial.Text = "Serial&nbsp;Number:";
                lblSerial.AssociatedControlID = "txtSerial";
                tc.Controls.Add(lblSerial);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtSerial = new TextBox();
                txtSerial.ID = "txtSerial";
                txtSerial.MaxLength = 50;
                txtSerial.Enabled = !readOnly;
                txtSerial.Text = CurrentAsset.SerialNumber.ToString();
                txtSerial.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtSerial);
                tr.Cells.Add(tc);
            }

            if ((intOptionalFields & AssetTypeOptionalFields.Location) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblLocation = new Label();
                lblLocation.Text = "Location:";
                lblLocation.AssociatedControlID = "txtLocation";
                tc.Controls.Add(lblLocation);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtLocation = new TextBox();
                txtLocation.ID = "txtLocation";
                txtLocation.MaxLength = 50;
                txtLocation.Enabled = !readOnly;
                txtLocation.Text = CurrentAsset.Location.ToString();
                txtLocation.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtLocation);
                tr.Cells.Add(tc);
            }

            if ((intOptionalFields & AssetTypeOptionalFields.Purchase_Date) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblPDate = new Label();
                lblPDate.Text = "Purchase&nbsp;Date:";
                lblPDate.AssociatedControlID = "txtPDate"; 
                tc.Controls.Add(lblPDate);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtPDate = new TextBox();
                txtPDate.ID = "txtPDate";
                txtPDate.Width = 100;
                txtPDate.MaxLength = 10;
                txtPDate.Enabled = !readOnly; 
                // MinValue means no date, so the box is left blank instead of showing the minimum
                // date.
                if (CurrentAsset.PurchaseDate != DateTime.MinValue)
                {
                    txtPDate.Text = DateFormatter.FormatDate(CurrentAsset.PurchaseDate, DateFormat.ShortDate);
                }
                txtPDate.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtPDate);
                // The date picker image is added only when editable. Its script looks the box up
                // by the id txtPDate, so that lookup must match the ID set above.
                if (!readOnly)
                {
                    Literal l = new Literal();
                    l.Text = "&nbsp;";
                    tc.Controls.Add(l);
                    imgPDate = new HtmlImage();
                    imgPDate.Src = "../Common/image/btnDatePicker.gif";
                	imgPDate.Attributes["onclick"] = "cSupport.openDatePicker('../Common', $('#txtPDate')[0])";
                    imgPDate.Attributes["class"] = "sysImageButton";
                    imgPDate.Alt = "Choose Date";
                    tc.Controls.Add(imgPDate);
                }
                tr.Cells.Add(tc);
            }

            if (trackMaint)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }
                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblMainExp = new Label();
                lblMainExp.Text = "Maintenance&nbsp;Expiration&nbsp;Date:"; 
                lblMainExp.AssociatedControlID = "txtMainExp";
                tc.Controls.Add(lblMainExp);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtMainExp = new TextBox();
                txtMainExp.ID = "txtMainExp";
                txtMainExp.Width = 100;
                txtMainExp.MaxLength = 10;
                txtMainExp.Enabled = !readOnly;
                
                if (CurrentAsset.MaintenanceEndDate != DateTime.MinValue)
                {
                    txtMainExp.Text = DateFormatter.FormatDate(CurrentAsset.MaintenanceEndDate, DateFormat.ShortDate);
                }
                else
                {
                    // A new asset with no maintenance date gets today plus the type's default
                    // interval in days. With an interval of 365 the box shows the date one year
                    // from now. A value already in the box is kept.
                    if (this.CurrentAsset.IsNew && string.IsNullOrEmpty(txtMainExp.Text))
                    {
                        txtMainExp.Text = DateFormatter.FormatDate(DateTime.Now.AddDays(this.CurrentAsset.Type.DefaultMaintenanceInterval), DateFormat.ShortDate);
                    }
                }
                txtMainExp.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtMainExp);
                if (!readOnly)
                {
                    Literal l = new Literal();
                    l.Text = "&nbsp;";
                    tc.Controls.Add(l);
                    imgMainExp = new HtmlImage();
                    imgMainExp.Src = "../Common/image/btnDatePicker.gif";
                	imgMainExp.Attributes["onclick"] = "cSupport.openDatePicker('../Common', $('#txtMainExp')[0])";
                    imgMainExp.Attributes["class"] = "sysImageButton";
                    imgMainExp.Alt = "Choose Date";
                    tc.Controls.Add(imgMainExp);
                }
                tr.Cells.Add(tc);
            }

            if (trackWarranty)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 4)
                {
                    tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }

                tc = new TableCell();
                tc.Width = new Unit("1%");
                lblWarExp = new Label();
                lblWarExp.Text = "Warranty&nbsp;Expiration&nbsp;Date:";
                lblWarExp.AssociatedControlID = "txtWarExp";
                tc.Controls.Add(lblWarExp);
                tc.Wrap = false;
                tr.Cells.Add(tc);
                tc = new TableCell();
                tc.Width = new Unit("49%");
                txtWarExp = new TextBox();
                txtWarExp.ID = "txtWarExp";
                txtWarExp.Width = 100;
                txtWarExp.MaxLength = 10;
                txtWarExp.Enabled = !readOnly;
                if (CurrentAsset.WarrantyEndDate != DateTime.MinValue)
                {
                    txtWarExp.Text = DateFormatter.FormatDate(CurrentAsset.WarrantyEndDate, DateFormat.ShortDate);
                }
                else
                {
                    // Same default rule for warranty, using DefaultWarrantyInterval.
                    if (this.CurrentAsset.IsNew && string.IsNullOrEmpty(txtWarExp.Text))
                    {
                        txtWarExp.Text = DateFormatter.FormatDate(DateTime.Now.AddDays(this.CurrentAsset.Type.DefaultWarrantyInterval), DateFormat.ShortDate);
                    }
                }
                txtWarExp.CssClass = TEXTFIELDCSS;
                tc.Controls.Add(txtWarExp);
                if (!readOnly)
                {
                    Literal l = new Literal();
                    l.Text = "&nbsp;";
                    tc.Controls.Add(l);
                    imgWarExp = new HtmlImage();
                    imgWarExp.Src = "../Common/image/btnDatePicker.gif";
                	imgWarExp.Attributes["onclick"] = "cSupport.openDatePicker('../Common', $('#txtWarExp')[0])";
                    imgWarExp.Attributes["class"] = "sysImageButton";
                    imgWarExp.Alt = "Choose Date";
                    tc.Controls.Add(imgWarExp);
                }
                tr.Cells.Add(tc);
            }

            //If we're at less than 4 cells for any reason, add a blank one.
            if (tr != null)
            {
                // If the last row holds only one field (2 cells), a blank cell spanning two
                // columns fills the remaining half. When no field was added, tr stays null and
                // tblDetails stays empty, which InitUI uses to hide the Details tab.
                if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 2;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }

                tblDetails.Rows.Add(tr);
            }

            // Comments
            if (((int)intOptionalFields & (int)AssetTypeOptionalFields.Comments) > 0)
            {
                tblComments.Visible = true;
                txtComments.Disabled = readOnly;
            }
            else
            {
                // When the type has no comments, the text is cleared and the table hidden.
                // LoadAssetFromUI then saves an empty comment.
                txtComments.Value = string.Empty;
                tblComments.Visible = false;
            }
        }

        /// <summary>
        /// Add and remove links appear only when the representative may create (for a new asset) or
        /// edit (for a saved asset) and the page is not read-only.
        /// </summary>
        private void ConfigureOwnerDisplay()
        {
            if (CurrentAsset.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New) || readOnly)
                {
                    uxOwners.ShowAddRemoveLinks = false;
                }
                else
                {
                    uxOwners.ShowAddRemoveLinks = true;
                }
            }
            else
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit) || readOnly)
                {
                    uxOwners.ShowAddRemoveLinks = false;
                }
                else
                {
                    uxOwners.ShowAddRemoveLinks = true;
                }
            }
        }

        /// <summary>
        /// The redirect ends the response, so callers do not continue past it.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Stores the chosen item's id in the hidden field and updates the link. Nothing is saved
        /// until btnSubmit_Click compares that id with the stored item. The dialog is closed by
        /// client script, and the menus are rebuilt.
        /// </summary>
        protected void uxConfigurationItemSelect_ItemSelected(object sender, ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
        {
			uxHiddenField_ConfigurationItemIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
			uxLinkButton_AssociatedConfigurationItem.Text = e.SelectedConfigurationItemName;
			uxLinkButton_AssociatedConfigurationItem.OnClientClick = string.Format("window.open('../ConfigurationItem/Default.aspx?ID={0}'); return false;", e.SelectedConfigurationItemIdentifier);

            //close dialog
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "hideSelectionModal", string.Format("FenvoliaDialog.close('{0}');", this.uxFenvoliaDialog_SelectAssociatedConfigurationItem.ID), true);

            //update controls
            InitMenus();
        }

		protected void uxButton_ClearSelectedConfigurationItem_Click(object sender, EventArgs e)
		{
			// "0" is the value btnSubmit_Click reads as no associated item.
			uxHiddenField_ConfigurationItemIdentifier.Value = "0";
			uxLinkButton_AssociatedConfigurationItem.Text = "";
            //update controls
            InitMenus();
		}

        #region Control Clicks

        public void btnSubmit_Click(object sender, EventArgs e)
        {
            // A saved asset cannot be written by a read-only user or one without group access to
            // it. New assets skip this check because creating them was checked on the first
            // request.
            if (!CurrentAsset.IsNew && (readOnly || !CurrentRepProxyService.HasGroupAccess(this.CurrentAsset)))
            {
                DenyPermission();
                return;
            }

            // requireOwner was set by InitUI earlier in this request from the asset type's
            // notification settings.
            if (requireOwner && uxOwners.CurrentOTN.Count <= 0)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(),"RequireCustomer", "<script language=\"JavaScript\">alert('An Owner is required for the selected Asset Type.');</script>");
            }
            else
            {
                try
                {
                    LoadAssetFromUI();
                }
                catch (FormatException)
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "InvalidDate", "<script language=\"JavaScript\">alert('Please enter a valid date.');</script>");
                    return;
                }

                try
                {
                    CurrentAsset.ServiceContracts = uxServiceContractViewer.CurrentServiceContracts;
                    CurrentAsset.ServiceContracts.LoadSpan.Name.Load = true;

					// Relinks the configuration item. If the asset had an item and the hidden id
					// differs, the old item is saved with an empty asset. The asset then points at
					// the new id, and once it is saved the new item is linked back to the asset's
					// id. For example, stored 12 and hidden 30: item 12 is unlinked, the asset is
					// saved with 30, and item 30 is linked. Hidden "0" unlinks only.
					bool hasNewAssociatedConfigurationItem = false;
					if (!CurrentAsset.AssociatedConfigurationItem.IsNew)
					{
						if (CurrentAsset.AssociatedConfigurationItem.Identifier.ToString() != uxHiddenField_ConfigurationItemIdentifier.Value)
						{
							ConfigurationItem ci = new ConfigurationItem(CurrentAsset.AssociatedConfigurationItem.Identifier);
							ci.AssociatedAsset = new Asset();
							ConfigurationItemService.Save(ci);
						}
					}

					if (CurrentAsset.AssociatedConfigurationItem.Identifier.ToString() != uxHiddenField_ConfigurationItemIdentifier.Value)
					{
						hasNewAssociatedConfigurationItem = uxHiddenField_ConfigurationItemIdentifier.Value != "0";
						CurrentAsset.AssociatedConfigurationItem = new ConfigurationItem(int.Parse(uxHiddenField_ConfigurationItemIdentifier.Value));
					}

                    // The save comes before the back link, purchase history and custom fields, so
                    // that a new asset has its identifier by then.
                    AssetService.Save(CurrentAsset);

					if (hasNewAssociatedConfigurationItem)
					{
						ConfigurationItem ci = new ConfigurationItem(CurrentAsset.AssociatedConfigurationItem.Identifier);
						ci.AssociatedAsset = new Asset(CurrentAsset.Identifier);
						ConfigurationItemService.Save(ci);
					}

                    //create edit history entries
                    if (!this.SourcePurchase.IsNew)
                    {
                        CreateAssetAndAuditHistoryEntries(this.CurrentAsset, this.SourcePurchase);
                    }

                    AssetCustomFields.SubmitCustField(CurrentAsset.Identifier.ToString(), CustomCollectionType.ASSETS);

                    // txtSaveAndClose is "true" when the save-and-close action was used. The
                    // window then closes instead of refreshing the page state.
                    if (txtSaveAndClose.Value == "true")
                    {
                        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(),"SaveAndCloseWindow","<script language=\"JavaScript\">self.close();</script>");
                    }
                    else
                    {
                        txtID.Value = CurrentAsset.Identifier.ToString();
                        LoadAuditHistory();
                        // After a save, PreviousGroups becomes the memberships just saved, taken
                        // from _currentGroups, which LoadAssetFromUI filled in this same request.
                        this.PreviousGroups.Clear();
                        foreach (KeyValuePair<int, string> kvp in this._currentGroups)
                        {
                            PreviousGroups.Add(kvp.Key, kvp.Value);
                        }

                        // Display the associated audit history
                        uxRadTabStrip.Tabs[1].Visible = true;
                        uxPageView_History.Visible = true;

                        // Check to see if this Asset is a PC
                        if (CurrentAsset.Type.IsPcAsset)
                        {
                            uxRadTabStrip.Tabs[7].Visible = true;
                            uxPageView_DynamicAssetScans.Visible = true;
                            ifraDynamicAssetScans.Attributes["src"] = "DynamicAssetScans.aspx?assetGUID=" + txtGUID.Value + "&assetTypeID=" + CurrentAsset.Type.Identifier.ToString();
                            uxRadTabStrip.Tabs[8].Visible = true;
                            uxPageView_InventoryAssetScans.Visible = true;
                            ifraInventoryAssetScans.Attributes["src"] = "InventoryAssetScans.aspx?inventoryAssetID=" + CurrentAsset.InventoryAssetID.ToString();
                            using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService proxyService = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
                            {
                                lblScanSource.InnerText = proxyService.GetMachineNameForScan(CurrentAsset.InventoryAssetID);
                            }
                        }
                    }

                    // Refreshes the owner id list so the "Asset Same Owners" menu reflects the
                    // saved owners.
                    txtCustomerID.Value = this.GenerateOwnerList(CurrentAsset.Owners);

                    InitMenus();
                }
                catch (Fenvolia.Exceptions.DuplicateEntryException dupEx)
                {
                    // The duplicate name comes from the exception's parameters and is encoded with
                    // JavaScriptStringEncode before it is placed inside the alert script.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert('An asset with the name \"" + HttpUtility.JavaScriptStringEncode(Convert.ToString(dupEx.Parameters.Get("Name"))) + "\" already exists.')</script>");
                }
            }
        }

        /// <summary>
        /// Only saved assets can be deleted, and this needs the Asset_Delete role. After the
        /// delete, a script tag is written to the response to close the window.
        /// </summary>
        public void btnDelete_Click(object sender, EventArgs e)
        {
            if (!CurrentAsset.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Delete))
                {
                    DenyPermission();
                    return;
                }
                AssetService.Delete(CurrentAsset);
                Response.Write(" <script language=\"JavaScript\">window.close()</script>");
            }
        }
        #endregion
        #endregion



        /// <summary>
        /// Clears and rebuilds all three menus. It is called from Page_Load and again after events
        /// that change state, so the entries match the latest asset.
        /// </summary>
        private void InitMenus()
        {
            this.uxRadMenu.Items.Clear();
            this.InitSelectionMenu();
            this.InitNewMenu();
            this.InitFindMenu();
        }

        private void InitSelectionMenu()
        {
            string menuHeader = "Selection";
            string menuID = uxRadMenu.ClientID;
            FenvoliaRadMenuItem selectionMenu = new FenvoliaRadMenuItem(menuHeader);

            // Save entries appear for a new asset on the first request, or whenever the
            // representative has Asset_Edit.
            if ((!IsPostBack && this.CurrentAsset.IsNew) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
            {
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:handleSubmit()", menuHeader, menuID));
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close Window", "javascript:saveAndClose()", menuHeader, menuID));
                this.divSaveButton.Visible = true;
                this.divSaveAndCloseButton.Visible = true;
            }

            // Delete and Print are offered once the asset exists or a postback has happened.
            // Delete also needs the Asset_Delete role.
            if (IsPostBack || !this.CurrentAsset.IsNew)
            {
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Delete))
                {
                    selectionMenu.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:cSupport.doDelete()", menuHeader, menuID));
                }

                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:doPrint()", menuHeader, menuID));
                this.divPrintButton.Visible = true;
            }
            selectionMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
            selectionMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow()", menuHeader, menuID));

            this.uxRadMenu.Items.Add(selectionMenu);
        }

        private void InitNewMenu()
        {
            string menuHeader = "New";
            string menuID = uxRadMenu.ClientID;
            FenvoliaRadMenuItem newMenu = new FenvoliaRadMenuItem(menuHeader);


            // A new scan is offered only for PC asset types and only to representatives holding
            // Asset_Scan.
            if (CurrentAsset.Type.IsPcAsset && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                newMenu.Items.Add(new FenvoliaRadMenuItem("Scan...", "javascript:openNewScan()", menuHeader, menuID));
                this.divNewScanSeparator.Visible = true;
                this.divNewScanButton.Visible = true;
            }

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
            {
                newMenu.Items.Add(new FenvoliaRadMenuItem("Asset...", "javascript:openNewAsset()", menuHeader, menuID));
                this.divNewAssetButton.Visible = true;

                // "Same owners" appears only when txtCustomerID holds owner ids and the Owners
                // page is shown.
                if (this.txtCustomerID.Value != "0" && this.txtCustomerID.Value != "" && this.uxPageView_Owners.Visible)
                {
                    newMenu.Items.Add(new FenvoliaRadMenuItem("Asset Same Owners...", "javascript:openNewAsset(true)", menuHeader, menuID));
                    this.divNewAssetSameOwnerButton.Visible = true;
                }
            }


            if (!Config.SysConfig.License.IsAssetManagementOnly
                && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New)
                && Config.SysConfig.Incident.Features.DisplayAssetsTab)
            {
                newMenu.Items.Add(new FenvoliaRadMenuItem("Incident...", "javascript:window.open('../Incident/default.aspx')", menuHeader, menuID));
            }

            if(Config.SysConfig.Global.UsePurchasing)
            {
                if(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
                {
                    FenvoliaRadMenuItem menuItem =
                        new FenvoliaRadMenuItem("Purchase Request...", string.Format("javascript:window.open('../Purchase/default.aspx?AssetID={0}')", this.CurrentAsset.Identifier.ToString()),
                        menuHeader, menuID);
                    // Disabled for an unsaved asset because the link passes the asset id.
                    menuItem.Enabled = !this.CurrentAsset.IsNew;
                    newMenu.Items.Add(menuItem);
                }
            }

            if (!Config.SysConfig.License.IsAssetManagementOnly
				&& Config.SysConfig.Global.UseServiceContracts
                && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New))
            {
                // A saved asset passes its id to the new contract page; a new asset opens the page
                // without one.
                string moduleParameters = "";

                if(!CurrentAsset.IsNew)
                {
                    moduleParameters = "?AssetID=" + CurrentAsset.Identifier.ToString();
                }

                 newMenu.Items.Add(new FenvoliaRadMenuItem("Service Contract...", "javascript:window.open('../ServiceContract/default.aspx" + moduleParameters + "')", menuHeader, menuID));
            }

			if(Config.SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Create))
			{
				FenvoliaRadMenuItem menuItem =
					new FenvoliaRadMenuItem("Associated Configuration Item...", string.Format("javascript:window.open('../ConfigurationItem/default.aspx?AssetID={0}')", this.CurrentAsset.Identifier.ToString()),
					menuHeader, menuID);
				// Creating an associated item is enabled only for a saved asset that has no item
				// yet.
				menuItem.Enabled = !this.CurrentAsset.IsNew && this.CurrentAsset.AssociatedConfigurationItem.IsNew;
				newMenu.Items.Add(menuItem);
			}

            // The menu is added only when at least one entry survived the permission and
            // configuration checks.
            if (newMenu.Items.Count > 0)
            {
                this.uxRadMenu.Items.Add(newMenu);
            }
        }

        private void InitFindMenu()
        {
            string menuHeader = "Find";
            string menuID = uxRadMenu.ClientID;
            FenvoliaRadMenuItem findMenu = new FenvoliaRadMenuItem(menuHeader);

            if(!Config.SysConfig.License.IsAssetManagementOnly)
            {
                findMenu.Items.Add(new FenvoliaRadMenuItem("View Associated Incidents...", "javascript:viewOpenIncidentsForAsset()", menuHeader, menuID));
            }

            
			if(Config.SysConfig.Global.UseProblemManagement)
            {
				findMenu.Items.Add(new FenvoliaRadMenuItem("View Associated Problems...", string.Format("javascript:showOpenWorkItems('{0}', '{1}')", this.CurrentAsset.Identifier, "PROBLEMS"), menuHeader, menuID));
            }

			if(Config.SysConfig.Global.UseChangeManagement)
            {
				findMenu.Items.Add(new FenvoliaRadMenuItem("View Associated Changes...", string.Format("javascript:showOpenWorkItems('{0}', '{1}')", this.CurrentAsset.Identifier, "CHANGES"), menuHeader, menuID));
            }

            // The owner search is offered only when uxOwners holds at least one owner.
            if (this.uxOwners.CurrentOTN.Count > 0)
            {
                findMenu.Items.Add(new FenvoliaRadMenuItem("View Associated Assets For Owners...", "javascript:viewAssetsForOwner()", menuHeader, menuID));
            }

            if (findMenu.Items.Count > 0)
            {
                this.uxRadMenu.Items.Add(findMenu);
            }
        }

        #region Properties
        /// <summary>
        /// Stores the list in ViewState the first time it is read, so Add calls on the returned
        /// list are kept across postbacks.
        /// </summary>
        protected List<int> GroupsPendingDeletion
        {
            get
            {
                List<int> retVal = null;
                if (ViewState[groupsPendingDeletionConstant] == null)
                {
                    retVal = new List<int>();
                    ViewState[groupsPendingDeletionConstant] = retVal;
                }
                else
                {
                    retVal = (List<int>)ViewState[groupsPendingDeletionConstant];
                }

                return retVal;
            }
            set
            {
                ViewState[groupsPendingDeletionConstant] = value;
            }
        }

        /// <summary>
        /// Same lazy ViewState pattern as GroupsPendingDeletion. It holds group id to name for the
        /// memberships at the last load or save.
        /// </summary>
        protected Dictionary<int, string> PreviousGroups
        {
            get
            {
                Dictionary<int, string> retVal = null;
                if (ViewState[previousGroupsConstant] == null)
                {
                    retVal = new Dictionary<int, string>();
                    ViewState[previousGroupsConstant] = retVal;
                }
                else
                {
                    retVal = (Dictionary<int, string>)ViewState[previousGroupsConstant];
                }

                return retVal;
            }
            set
            {
                ViewState[previousGroupsConstant] = value;
            }
        }

        /// <summary>
        /// Reads text from a TextBox, HtmlInputHidden or HiddenField; any other control yields
        /// null. TryParse turns empty or non-numeric text into 0, so "abc" gives 0 and CurrentAsset
        /// treats it as a new asset.
        /// </summary>
        private int GetIntFieldValue(System.Web.UI.Control txtIntField)
        {
            int returnValue = 0;
            string idField = null;
            if (txtIntField is TextBox) { idField = (txtIntField as TextBox).Text; }
            else if (txtIntField is HtmlInputHidden) { idField = (txtIntField as HtmlInputHidden).Value; }
            else if (txtIntField is HiddenField) { idField = (txtIntField as HiddenField).Value; }


            int.TryParse(idField, out returnValue);
            return returnValue;
        }

        /// <summary>
        /// ViewState keys for the two properties above. Changing them drops state saved under the
        /// old keys.
        /// </summary>
        private const string groupsPendingDeletionConstant = "groupsPendingDeletion";
        private const string previousGroupsConstant = "previousGroups";
        #endregion

        /// <summary>
        /// Writes two linked history entries for an asset created from a purchase, then associates
        /// the asset with the purchase. The asset entry names the purchase and links to it; the
        /// purchase entry links to the asset. Both are owned by the current representative.
        /// </summary>
        private void CreateAssetAndAuditHistoryEntries(Asset asset, Purchase purchase)
        {
            // create asset audit history
            AssetAuditHistory newAssetAuditHist = new AssetAuditHistory();
            newAssetAuditHist.Asset = new Asset(asset.Identifier);
            newAssetAuditHist.CreatedDate = DateTime.Now;
            newAssetAuditHist.Entry = string.Format(AUDIT_HISTORY_NEW_ASSET_FROM_PURCHASE, purchase.Title, PurchaseService.GetPurchaseLink(purchase));
            newAssetAuditHist.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            AssetAuditHistoryService.Save(newAssetAuditHist);

            // create purchase audit history
            PurchaseAuditHistory newPurchaseAuditHist = new PurchaseAuditHistory();
            newPurchaseAuditHist.PurchaseNumber = purchase.Number;
            // The purchase entry reuses the asset entry's timestamp so the two records match.
            newPurchaseAuditHist.CreatedDate = newAssetAuditHist.CreatedDate;
            // The asset name is HTML-encoded because the entry is stored as markup. The numeric id
            // is placed in the navigation call unencoded.
            newPurchaseAuditHist.Entry = string.Format("- Added to Assets: <a href=\"#\" class=\"AssetLink\" onclick=\"cSupport.navigateToContextMenuModal('Asset/default.aspx&modal=true&ID=" + asset.Identifier + "','IdentitySearch','DisplayAsset','No','sysNoMenus','FireRadWindow/NAME:sysRadCW|height:600px|width:960px')\">{0}</a>.", HttpUtility.HtmlEncode(asset.Name));
            newPurchaseAuditHist.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            PurchaseAuditHistoryService.Save(newPurchaseAuditHist);

            // associate asset with purchase
            PurchaseService.SaveAssociatedAsset(purchase, asset);
        }
    }
}
