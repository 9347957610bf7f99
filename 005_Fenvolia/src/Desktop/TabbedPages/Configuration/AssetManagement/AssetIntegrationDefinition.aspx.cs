/*
 * Edits one asset integration definition: a connection to an external database, a SQL select
 * query, how that query's columns map onto fixed asset fields and custom fields, the default type
 * and owner, which fields to synchronize, and an interval. On the first request the page builds
 * its lists and fills the controls from an existing, copied or new definition. On every postback
 * LoadDataFromUI copies the controls into the cached CurrentDefinition before any click handler
 * runs, so saving persists what is on screen. Source columns come from running the query through a
 * proxy service, and the move buttons shift items between list boxes. After such changes
 * EnableSynchronizationFields re-gates the synchronization checkboxes to match the mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    public partial class AssetIntegrationDefinition : LicensedPageBase
    {
        #region Members
        /// <summary>
        /// Fallback returned by DefinitionID when ViewState holds no usable value; as an int field
        /// it starts at 0, which CurrentDefinition treats as "create a new definition".
        /// </summary>
        private int _defaultDefinitionID;
        /// <summary>
        /// Per-request cache for CurrentDefinition; null until the property is first read, after
        /// which every read returns this same object.
        /// </summary>
        Fenvolia.cSupport.Entities.AssetRDBIntegrationDefinition _currentDefinition;
        #endregion

        #region Properties

        /// <summary>
        /// Kept in ViewState so postbacks resolve the same record chosen on the first request
        /// without rereading the query string.
        /// </summary>
        public int DefinitionID
        {
            get
            {
                try
                {
                    // The catch below covers a ViewState entry that is not a boxed int, so the
                    // cast failing yields the fallback instead of an error.
                    return this.ViewState["DefinitionID"] == null ? _defaultDefinitionID : (int)this.ViewState["DefinitionID"];
                }
                catch (Exception)
                {
                    return _defaultDefinitionID;
                }
            }
            set
            {
                this.ViewState["DefinitionID"] = value;
            }
        }

        /// <summary>
        /// Resolves the definition being edited, in this order: on postback the ViewState id (0
        /// means a blank new one), on a first request the "id" query value, then a copy request,
        /// otherwise a blank new definition. The result is cached in _currentDefinition for the
        /// rest of the request.
        /// </summary>
        private AssetRDBIntegrationDefinition CurrentDefinition
        {
            get
            {
                // Built on every read, but only used when the cache is still empty.
                AssetRDBIntegrationDefinitionLoadSpan loadSpan = new AssetRDBIntegrationDefinitionLoadSpan(true);
                
                if (_currentDefinition == null)
                {
                    // Postbacks never read the query string here, so the edited record stays the
                    // one fixed on the first request.
                    if (IsPostBack)
                    {
                        // An id of 0 means a new or copied definition, because the copy branch
                        // below never stores an id in ViewState.
                        if (this.DefinitionID == 0)
                            _currentDefinition = new AssetRDBIntegrationDefinition(0, loadSpan);
                        else
                            _currentDefinition = AssetRDBIntegrationDefinitionService.Get(this.DefinitionID, loadSpan);
                    }
                    else if (Request.QueryString["id"] != null)
                    {
                        // Storing the id here is what lets the postback branch above find the
                        // record again; a non-numeric id makes int.Parse throw.
                        this.DefinitionID = int.Parse(Request.QueryString["id"]);
                        _currentDefinition = AssetRDBIntegrationDefinitionService.Get(this.DefinitionID, loadSpan);
                    }
					else if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                    {
                        // Identifier 0 makes the copy a new record on save. DefinitionID stays 0,
                        // so on later postbacks the copy is rebuilt blank and refilled from the
                        // controls by LoadDataFromUI.
                        _currentDefinition = new AssetRDBIntegrationDefinition(0, loadSpan);
                        AssetRDBIntegrationDefinition copyDefinition = AssetRDBIntegrationDefinitionService.Get(this.DefinitionToCoopyID, loadSpan);
                        // Every stored setting is carried over, including password, mappings and
                        // sync fields; only the label changes, e.g. "Nightly" becomes "Copy of
                        // Nightly".
                        _currentDefinition.Label = "Copy of " + copyDefinition.Label;
                        _currentDefinition.Active = copyDefinition.Active;
                        _currentDefinition.ConnectionString = copyDefinition.ConnectionString;
                        _currentDefinition.WindowsAuthentication = copyDefinition.WindowsAuthentication;
                        _currentDefinition.User = copyDefinition.User;
                        _currentDefinition.Password = copyDefinition.Password;
                        _currentDefinition.SQLQuery = copyDefinition.SQLQuery;
                        _currentDefinition.AssetNameColumn = copyDefinition.AssetNameColumn;
                        _currentDefinition.MapAssetType = copyDefinition.MapAssetType;
                        _currentDefinition.AssetTypeColumn = copyDefinition.AssetTypeColumn;
                        _currentDefinition.DefaultAssetType = copyDefinition.DefaultAssetType;
                        _currentDefinition.MapAssetOwner = copyDefinition.MapAssetOwner;
                        _currentDefinition.OwnerFirstNameColumn = copyDefinition.OwnerFirstNameColumn;
                        _currentDefinition.OwnerLastNameColumn = copyDefinition.OwnerLastNameColumn;
                        _currentDefinition.OwnerEmailColumn = copyDefinition.OwnerEmailColumn;
                        _currentDefinition.DefaultOwner = copyDefinition.DefaultOwner;
                        _currentDefinition.CreateOwner = copyDefinition.CreateOwner;
                        _currentDefinition.MappedColumns = copyDefinition.MappedColumns;
                        _currentDefinition.SyncFields = copyDefinition.SyncFields;
                        _currentDefinition.AgentThreshold = copyDefinition.AgentThreshold;
                    }
                    else
                        _currentDefinition = new AssetRDBIntegrationDefinition(0, loadSpan);
                }

                return _currentDefinition;
            }
        }

        /// <summary>
        /// Request[...] searches the query string, form, cookies and server variables together,
        /// while DefinitionToCoopyID parses the value from the query string only.
        /// </summary>
        public bool IsCopy
        {
            get
            {
				if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Source definition id for a copy, or 0 when none is requested; a non-numeric value makes
        /// int.Parse throw.
        /// </summary>
        public int DefinitionToCoopyID
        {
            get
            {
				if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                {
			        return int.Parse(Request.QueryString["copyDefinitionID"]);
                }
                return 0;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Click handlers run after Page_Load, so refreshing CurrentDefinition from the controls
        /// here lets them see the user's latest input.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitializeFields();
                // A copy is also a new definition, so IsCopy is needed for the copied values to
                // reach the controls.
                if (!CurrentDefinition.IsNew || IsCopy)
                {
                    LoadFieldValues();
                }
                else
                {
                    // Index 0 is the item LoadFieldValues selects for Windows authentication, so
                    // new definitions default to it.
                    uxRadioButtonListWindowsAuthentication.SelectedIndex = 0;
                }
            }
            else
                LoadDataFromUI();

            // ListItem attributes are not kept in ViewState, so the titles are set again on each
            // request.
            this.AddToolTips();

            // Runs on every request so the enabled state of each sync checkbox follows the current
            // mappings and dropdown choices.
            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// Sets each item's hover title to its full text so long entries such as "SOURCE_COL -&gt;
        /// SERIAL_NUMBER" stay readable in narrow list boxes.
        /// </summary>
        private void AddToolTips()
        {
            foreach (ListItem item in uxListBox_MappedColumns.Items)
            {
                item.Attributes["title"] = item.Text;
            }

            foreach (ListItem item in uxListBox_CustomFieldMappedColumns.Items)
            {
                item.Attributes["title"] = item.Text;
            }

            foreach (ListItem item in uxListBox_CustomFieldColumns.Items)
            {
                item.Attributes["title"] = item.Text;
            }

            foreach (ListItem item in uxListBox_RdbColumns.Items)
            {
                item.Attributes["title"] = item.Text;
            }

            foreach (ListItem item in uxListBox_CustomFieldRdbColumns.Items)
            {
                item.Attributes["title"] = item.Text;
            }
        }

        /// <summary>
        /// Enables each synchronization checkbox only when its source is configured, then clears
        /// any disabled selections so GetSyncValue and FormIsValid never count them.
        /// </summary>
        private void EnableSynchronizationFields()
        {
            bool ownerSelected = false;

            // The owner counts as set either by a fixed default owner (hidden id not "0") with
            // owner mapping off, or, with mapping on, by all three owner columns being chosen.
            if(!uxToggleButtonMapOwner.On && uxHiddenField_OwnerId.Value != "0")
            {
                ownerSelected = true;
            }
            else if(uxToggleButtonMapOwner.On &&
                    uxDropDownList_RdbFirstName.SelectedIndex != 0 &&
                    uxDropDownList_RdbLastName.SelectedIndex != 0 &&
                    uxDropDownList_RdbEmail.SelectedIndex != 0)
            {
                ownerSelected = true;   
            }

            // Checkbox values are the string form of each enum member's GetHashCode, so every
            // lookup here requires the checkbox list to hold an item with exactly that value.
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Name.GetHashCode().ToString()).Enabled = uxDropDownList_RdbName.SelectedIndex != 0;
            // Type can come from a mapped column or from a default type, depending on which of the
            // two dropdowns is visible.
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Type.GetHashCode().ToString()).Enabled = ((uxDropDownList_RdbType.Visible && uxDropDownList_RdbType.SelectedIndex != 0) ||
                                                                                                                                        (uxDropDownList_DefaultType.Visible && uxDropDownList_DefaultType.SelectedIndex != 0));
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Owner.GetHashCode().ToString()).Enabled = ownerSelected;
            // A fixed field leaves uxListBox_cSupportColumns once it is mapped to a source column,
            // so its checkbox is enabled only while the name is absent from that list.
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Manufacturer.GetHashCode().ToString()).Enabled = !this.ContainsListItem("MFG");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Model.GetHashCode().ToString()).Enabled = !this.ContainsListItem("MODEL");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.Location.GetHashCode().ToString()).Enabled = !this.ContainsListItem("LOCATION");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.TagNumber.GetHashCode().ToString()).Enabled = !this.ContainsListItem("TAG_NUMBER");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.SerialNumber.GetHashCode().ToString()).Enabled = !this.ContainsListItem("SERIAL_NUMBER");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.PurchaseDate.GetHashCode().ToString()).Enabled = !this.ContainsListItem("DT_PURCHASE");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.WarrantyEndDate.GetHashCode().ToString()).Enabled = !this.ContainsListItem("DT_WAR_END");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.MaintenanceEndDate.GetHashCode().ToString()).Enabled = !this.ContainsListItem("DT_MAINT_END");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.SynchronizationKey.GetHashCode().ToString()).Enabled = !this.ContainsListItem("SYNC_KEY");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.UnitCount.GetHashCode().ToString()).Enabled = !this.ContainsListItem("UNIT_COUNT");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.ItemCostPrice.GetHashCode().ToString()).Enabled = !this.ContainsListItem("ITEM_COST_PRICE");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.UnitLabel.GetHashCode().ToString()).Enabled = !this.ContainsListItem("UNIT_LABEL");
            uxCheckBoxList_Synchronization.Items.FindByValue(AssetImportSynchronizationFields.ItemListPrice.GetHashCode().ToString()).Enabled = !this.ContainsListItem("ITEM_LIST_PRICE");

            // Unchecks disabled items so a choice made before a mapping was removed does not
            // survive into the saved flags.
            foreach(ListItem syncItem in uxCheckBoxList_Synchronization.Items)
            {
                if(!syncItem.Enabled)
                {
                    syncItem.Selected = false;
                }
            }
        }

        /// <summary>
        /// InitializeFields runs first, so mappings and column dropdowns are emptied whether or not
        /// the checks below pass.
        /// </summary>
        protected void uxLinkButton_RefreshColumns_Click(object sender, EventArgs e)
        {
            InitializeFields();

            string msg = "";

            // The doubled backslash leaves a literal \n in the C# string, which becomes a line
            // break inside the JavaScript alert string.
            if (this.uxTextBoxConnectionString.Text.Trim() == "")
                msg += "Specify the connection string.\\n";

            if (this.uxTextBoxSqlQuery.Text.Trim() == "")
                msg += "Specify the SQL query.\\n";
            else if (!this.uxTextBoxSqlQuery.Text.ToLower().StartsWith("select "))
                msg += "Specify a SQL Select query.\\n";

            if (msg.Length > 0)
            {
                // Messages are gathered first so one alert lists every missing item.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "validation", "alert('Complete the following fields:\\n\\n" + msg + "');", true);
                return;
            }

            // The boolean result is ignored here; a failure already shows its own alert from
            // LoadColumnsFromRdb.
            this.LoadColumnsFromRdb();

            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// Works because ListItem equality compares Text and Value, so a new item with the same
        /// strings matches the one already in the list.
        /// </summary>
        private bool ContainsListItem(string itemValue)
        {
            ListItem tempListItem = new ListItem(itemValue, itemValue);

            return uxListBox_cSupportColumns.Items.Contains(tempListItem);
        }
       

        /// <summary>
        /// Copies CurrentDefinition into the controls. It needs InitializeFields to have filled the
        /// lists first, because mappings are applied by moving existing items and dropdown values
        /// can only select items that exist.
        /// </summary>
        private void LoadFieldValues()
        {
            //Definition name
            this.uxTextBoxDefinitionName.Text = this.CurrentDefinition.Label;
          
            //Connection
            this.uxTextBoxConnectionString.Text = this.CurrentDefinition.ConnectionString;

            // Item 0 is Windows authentication and item 1 is user name and password, matching the
            // "0"/"1" SelectedValue checks in LoadDataFromUI and FormIsValid.
            if (CurrentDefinition.WindowsAuthentication)
            {
                this.uxRadioButtonListWindowsAuthentication.Items[0].Selected = true;
            }
            else
            {
                this.uxRadioButtonListWindowsAuthentication.Items[1].Selected = true;
                this.uxTextBoxUserName.Text = this.CurrentDefinition.User;

                // With a stored password the text box is hidden and a change-password link is
                // shown instead. A hidden box makes LoadDataFromUI and GetConnectionString reuse
                // the stored password rather than reading the box.
                if (String.IsNullOrEmpty(CurrentDefinition.Password))
                {
                    this.uxTextBoxPassword.Visible = true;
                    this.uxHLAssetIntegrationPassword.Visible = false;
                }
                else
                {
                    this.uxTextBoxPassword.Visible = false;
                    this.uxHLAssetIntegrationPassword.Visible = true;
                    this.uxHLAssetIntegrationPassword.NavigateUrl = string.Format("javascript:cSupport.openChangePassword('../../../../Common', 'AssetIntegrationPassword', 0,{0});", CurrentDefinition.Identifier.ToString());
                }
            }

            // SQL Query
            this.uxTextBoxSqlQuery.Text = this.CurrentDefinition.SQLQuery;

            // Source columns are queried before the dropdowns are set, since InitDropDownList only
            // selects values already in the list. The 7-character prefix must be "select ", e.g.
            // "SELECT id FROM t" passes; a shorter non-empty query makes Substring throw.
            if (this.CurrentDefinition.ConnectionString != string.Empty &&
                    this.CurrentDefinition.SQLQuery != string.Empty &&
                    this.CurrentDefinition.SQLQuery.Substring(0, 7).ToLower() == "select ")
            {
                LoadColumnsFromRdb();
            }

            // If a saved column is not among the query's current columns, the dropdown stays on
            // its placeholder.
            InitDropDownList(this.uxDropDownList_RdbName, this.CurrentDefinition.AssetNameColumn);
            InitDropDownList(this.uxDropDownList_RdbType, this.CurrentDefinition.AssetTypeColumn);
            // Matches the asset type Identifier, which InitializeFields binds as each item's
            // value.
            InitDropDownList(this.uxDropDownList_DefaultType, this.CurrentDefinition.DefaultAssetType.Identifier.ToString());
            InitDropDownList(this.uxDropDownList_RdbFirstName, this.CurrentDefinition.OwnerFirstNameColumn);
            InitDropDownList(this.uxDropDownList_RdbLastName, this.CurrentDefinition.OwnerLastNameColumn);
            InitDropDownList(this.uxDropDownList_RdbEmail, this.CurrentDefinition.OwnerEmailColumn);
            InitDropDownList(this.uxDropDownListAssetSyncInterval, this.CurrentDefinition.AgentThreshold.ToString());
            this.uxToggleButtonMapType.On = this.CurrentDefinition.MapAssetType;
            this.uxToggleButtonMapOwner.On = this.CurrentDefinition.MapAssetOwner;

            this.uxToggleButtonCreateNewCustomer.On = this.CurrentDefinition.CreateOwner;

            this.uxToggleButtonIsActive.On = this.CurrentDefinition.Active;
            // The hidden field carries the default owner's id; "0" means no owner and is what
            // uxLinkButton_ClearOwner_Click writes.
            this.uxHiddenField_OwnerId.Value = this.CurrentDefinition.DefaultOwner.Identifier.ToString();

            // MappedColumns is a ';'-separated list in the form GetMappedColumns writes:
            // "source,FIXED_FIELD" for fixed fields, "source,fieldId" for asset-wide custom fields
            // and "source,fieldId,collectionId" for type-specific ones, e.g.
            // "SN,SERIAL_NUMBER;COST,17;WARR,23,5".
            string[] mappedColumns = this.CurrentDefinition.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string mappedColumn in mappedColumns)
            {
                string[] mappedColumnsKeyVals = mappedColumn.Split(new char[] { ',' });
                int temp = 0;

                // A numeric second part marks a custom field; anything else is treated as one of
                // the fixed field names.
                if (int.TryParse(mappedColumnsKeyVals[1], out temp))
                {
                    ListItem item = null;
                    string itemValue = string.Empty;
                    // Type-specific custom fields are listed with value "fieldId,collectionId" and
                    // asset-wide ones with just the id (see PopulateCustomFields), e.g.
                    // "WARR,23,5" looks up "23,5" and stores value "WARR -> 23,5".
                    if (mappedColumnsKeyVals.Length > 2)
                    {
                        item = this.uxListBox_CustomFieldColumns.Items.FindByValue(string.Format("{0},{1}", mappedColumnsKeyVals[1], mappedColumnsKeyVals[2]));
                        itemValue = mappedColumnsKeyVals[0] + " -> " + mappedColumnsKeyVals[1] + "," +mappedColumnsKeyVals[2];
                    }
                    else
                    {
                        item = this.uxListBox_CustomFieldColumns.Items.FindByValue(mappedColumnsKeyVals[1]);
                        itemValue = mappedColumnsKeyVals[0] + " -> " + mappedColumnsKeyVals[1];
                    }
                    // When the custom field no longer exists, the entry is not shown, so the next
                    // save leaves it out of MappedColumns.
                    if (item != null)
                    {
                        // Text shows the field's label while the value keeps its ids, e.g. text
                        // "COST -> Cost Price" and value "COST -> 17".
                        string itemText = mappedColumnsKeyVals[0] + " -> " + item.Text;

                        ListItem addMappedItem = new ListItem(itemText, itemValue);
                        ListItem removeRdbItem = new ListItem(mappedColumnsKeyVals[0], mappedColumnsKeyVals[0]);

                        uxListBox_CustomFieldMappedColumns.Items.Add(addMappedItem);
                        // Only the custom field leaves its available list; the source column stays
                        // in uxListBox_CustomFieldRdbColumns.
                        uxListBox_CustomFieldColumns.Items.Remove(item);
                    }
                }
                else
                {
                    // Fixed mappings use the same "SOURCE -> FIELD" string as text and value, as
                    // uxButton_MoveRight_Click does, and take both sides out of their available
                    // lists.
                    string itemText = mappedColumnsKeyVals[0] + " -> " + mappedColumnsKeyVals[1];
                    ListItem addMappedItem = new ListItem(itemText, itemText);
                    ListItem removeRdbItem = new ListItem(mappedColumnsKeyVals[0], mappedColumnsKeyVals[0]);
                    ListItem removesCItem = new ListItem(mappedColumnsKeyVals[1], mappedColumnsKeyVals[1]);

                    uxListBox_MappedColumns.Items.Add(addMappedItem);
                    uxListBox_RdbColumns.Items.Remove(removeRdbItem);
                    uxListBox_cSupportColumns.Items.Remove(removesCItem);
                }
            }

            // Each checkbox is checked when its member's bits overlap the stored flags, e.g.
            // stored 5 and item value 4 give 4 & 5 = 4 > 0, so the item is selected.
            AssetImportSynchronizationFields syncFields = this.CurrentDefinition.SyncFields;

            foreach (ListItem item in uxCheckBoxList_Synchronization.Items)
            {
                AssetImportSynchronizationFields tmp = (AssetImportSynchronizationFields)int.Parse(item.Value);
                item.Selected = (tmp & syncFields) > 0;
            }

            // Both branches use the same script key, so exactly one show or hide script reaches
            // the browser for the clear-owner link.
            if (!CurrentDefinition.DefaultOwner.IsNew)
            {
                this.uxLabel_DefaultOwner.Text = this.CurrentDefinition.DefaultOwner.DisplayName;
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "LoadFieldValues1", string.Format("$('#{0}').show();", this.uxLinkButton_ClearOwner.ClientID), true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "LoadFieldValues1", string.Format("$('#{0}').hide();", this.uxLinkButton_ClearOwner.ClientID), true);
            }
        }

        /// <summary>
        /// Runs on every postback from Page_Load and overwrites CurrentDefinition with the
        /// controls' values. The postback definition is either the stored record or, for new and
        /// copied definitions, a blank one.
        /// </summary>
        private void LoadDataFromUI()
        {            
            // Definition Name            
            this.CurrentDefinition.Label = this.uxTextBoxDefinitionName.Text.Trim();

            // Connection
            this.CurrentDefinition.Active = uxToggleButtonIsActive.On;
            this.CurrentDefinition.ConnectionString = this.uxTextBoxConnectionString.Text.Trim();

            // With Windows authentication the user and password are left as they were loaded.
            this.CurrentDefinition.WindowsAuthentication = this.uxRadioButtonListWindowsAuthentication.SelectedValue == "0";

            if (!CurrentDefinition.WindowsAuthentication)
            {
                this.CurrentDefinition.User = this.uxTextBoxUserName.Text.Trim();

				// A visible box means a password is being entered; it is stored as Base64 of its
				// trimmed UTF-8 bytes, e.g. "abc" becomes "YWJj", the form GetConnectionString
				// decodes.
				if (uxTextBoxPassword.Visible)
				{
					this.CurrentDefinition.Password = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.uxTextBoxPassword.Text.Trim()));
				}
				else if (!this.uxTextBoxPassword.Visible && IsCopy)
				{
					AssetRDBIntegrationDefinitionLoadSpan loadSpan = new AssetRDBIntegrationDefinitionLoadSpan(false);
                    loadSpan.Password.Load = true;
                    AssetRDBIntegrationDefinition copyDefinition = AssetRDBIntegrationDefinitionService.Get(this.DefinitionToCoopyID, loadSpan);
                    this.CurrentDefinition.Password = copyDefinition.Password;
				}
                               
            }

            // SQL Query
            this.CurrentDefinition.SQLQuery = this.uxTextBoxSqlQuery.Text.Trim();
            this.CurrentDefinition.AssetNameColumn = this.uxDropDownList_RdbName.SelectedValue;
            this.CurrentDefinition.MapAssetType = this.uxToggleButtonMapType.On;
            this.CurrentDefinition.AssetTypeColumn = this.uxDropDownList_RdbType.SelectedValue;
            // The "-1" placeholder becomes asset type identifier 0.
            int loadDefaultType = int.Parse(this.uxDropDownList_DefaultType.SelectedValue);
            this.CurrentDefinition.DefaultAssetType = new AssetType(loadDefaultType == -1 ? 0 : loadDefaultType);
            this.CurrentDefinition.MapAssetOwner = this.uxToggleButtonMapOwner.On;
            this.CurrentDefinition.OwnerFirstNameColumn = this.uxDropDownList_RdbFirstName.SelectedValue;
            this.CurrentDefinition.OwnerLastNameColumn = this.uxDropDownList_RdbLastName.SelectedValue;
            this.CurrentDefinition.OwnerEmailColumn = this.uxDropDownList_RdbEmail.SelectedValue;
            // The hidden id "0" yields a Customer with identifier 0 when no default owner is
            // chosen.
            this.CurrentDefinition.DefaultOwner = new Customer(int.Parse(this.uxHiddenField_OwnerId.Value));
            this.CurrentDefinition.CreateOwner = this.uxToggleButtonCreateNewCustomer.On;

            // Rebuilt from the mapped list boxes, so the stored string always mirrors what is
            // shown, in the format LoadFieldValues parses.
            this.CurrentDefinition.MappedColumns = this.GetMappedColumns();
            this.CurrentDefinition.SyncFields = (AssetImportSynchronizationFields)this.GetSyncValue();
            this.CurrentDefinition.AgentThreshold = int.Parse(this.uxDropDownListAssetSyncInterval.SelectedValue);
        }

        /// <summary>
        /// Turns each mapped item's "A -&gt; B" value into "A,B;". A type-specific custom value
        /// "WARR -&gt; 23,5" becomes "WARR,23,5;" because its second part already holds a comma.
        /// Fixed mappings come before custom ones, and the trailing ';' is trimmed; empty lists
        /// give "".
        /// </summary>
        private string GetMappedColumns()
        {
            StringBuilder mappedColumns = new StringBuilder();
            string[] splitDefaultMappedColumns; 
            foreach (ListItem item in uxListBox_MappedColumns.Items)
            {
                splitDefaultMappedColumns = item.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
                mappedColumns.AppendFormat("{0},{1};", splitDefaultMappedColumns[0], splitDefaultMappedColumns[1]);
            }

            string[] splitCustomMappedColumns;
            foreach (ListItem item in uxListBox_CustomFieldMappedColumns.Items)
            {
                splitCustomMappedColumns = item.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
                mappedColumns.AppendFormat("{0},{1};", splitCustomMappedColumns[0], splitCustomMappedColumns[1]);
            }
            return mappedColumns.ToString().TrimEnd(new char[] { ';' });
        }
        
        /// <summary>
        /// Adds up the member values of the selected checkboxes, e.g. selected items worth 1 and 4
        /// give 5; values that match no case are skipped by the default branch.
        /// </summary>
        private int GetSyncValue()
        {
            int val = 0;
            foreach (ListItem item in uxCheckBoxList_Synchronization.Items)
            {
                if (item.Selected)
                {
                    AssetImportSynchronizationFields tmp = (AssetImportSynchronizationFields)int.Parse(item.Value);
                    // Each case adds the same member's GetHashCode value that
                    // EnableSynchronizationFields used to find the checkbox, so checkbox values
                    // and saved flags use one numbering.
                    switch ((int)tmp)
                    {
                        case AssetImportSynchronizationFields.Name:
                            val += AssetImportSynchronizationFields.Name.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.Type:
                            val += AssetImportSynchronizationFields.Type.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.Owner:
                            val += AssetImportSynchronizationFields.Owner.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.Manufacturer:
                            val += AssetImportSynchronizationFields.Manufacturer.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.Model:
                            val += AssetImportSynchronizationFields.Model.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.Location:
                            val += AssetImportSynchronizationFields.Location.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.TagNumber:
                            val += AssetImportSynchronizationFields.TagNumber.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.SerialNumber:
                            val += AssetImportSynchronizationFields.SerialNumber.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.PurchaseDate:
                            val += AssetImportSynchronizationFields.PurchaseDate.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.WarrantyEndDate:
                            val += AssetImportSynchronizationFields.WarrantyEndDate.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.MaintenanceEndDate:
                            val += AssetImportSynchronizationFields.MaintenanceEndDate.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.SynchronizationKey:
                            val += AssetImportSynchronizationFields.SynchronizationKey.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.UnitCount:
                            val += AssetImportSynchronizationFields.UnitCount.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.ItemCostPrice:
                            val += AssetImportSynchronizationFields.ItemCostPrice.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.ItemListPrice:
                            val += AssetImportSynchronizationFields.ItemListPrice.GetHashCode();
                            break;
                        case AssetImportSynchronizationFields.UnitLabel:
                            val += AssetImportSynchronizationFields.UnitLabel.GetHashCode();
                            break;
                        default:
                            break;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Writes the typed text into the rendered value attribute so the entered password is still
        /// in the box after a postback re-renders the page.
        /// </summary>
        protected void uxTextBoxPasswordPreRender(object sender, EventArgs e)
        {
            uxTextBoxPassword.Attributes["value"] = uxTextBoxPassword.Text;
        }

        /// <summary>
        /// Builds the connection string for running the query: the text box value, a ';' if it
        /// lacks one, then either Trusted_Connection or User Id and Password. For example,
        /// "Server=s;Database=d" with user "u" and password "p" gives "Server=s;Database=d;User
        /// Id=u;Password=p;". forDisplay swaps in a masked password.
        /// </summary>
        private string GetConnectionString(bool forDisplay)
        {
            StringBuilder connectionString = new StringBuilder(this.uxTextBoxConnectionString.Text.Trim());
            string user = uxTextBoxUserName.Text.Trim();
            string password;
            if (forDisplay)
                password = "******";
            else if (uxTextBoxPassword.Visible)
            {
                password = uxTextBoxPassword.Text.Trim();
            }
            else
            {
                AssetRDBIntegrationDefinitionLoadSpan loadSpan = new AssetRDBIntegrationDefinitionLoadSpan(false);
                loadSpan.Password.Load = true;
				// The stored password comes from the copy source when copying, since the copy
				// itself has none saved yet, and from the current record otherwise.
				AssetRDBIntegrationDefinition copyDefinition = AssetRDBIntegrationDefinitionService.Get(this.IsCopy ? DefinitionToCoopyID : CurrentDefinition.Identifier, loadSpan);
                password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(copyDefinition.Password));
            }
            // Ensures a separator before the credential keys, e.g. "Server=s" becomes "Server=s;".
            connectionString.Append(connectionString.ToString().EndsWith(";") ? string.Empty : ";");

            if (this.uxRadioButtonListWindowsAuthentication.SelectedValue == "0")
            {
                // Compared in lower case so an existing "Trusted_Connection" in any casing is not
                // added twice.
                if (!connectionString.ToString().ToLower().Contains("trusted_connection"))
                    connectionString.Append("Trusted_Connection=True;");
            }
            else
            {
                // Empty user or password parts are left out rather than written as "User Id=;".
                connectionString.Append(user == string.Empty ? string.Empty : string.Format("User Id={0};", user));
                connectionString.Append(password == string.Empty ? string.Empty : string.Format("Password={0};", password));
            }

            return connectionString.ToString();
        }

        /// <summary>
        /// Loads column names from the Sql Query specified.
        /// Expects the SqlQuery and ConnectionString texbox to be populated.
        /// </summary>
        private bool LoadColumnsFromRdb()
        {
            // Columns are appended without clearing, so each caller runs InitializeFields first to
            // avoid duplicate entries.
            bool result = true;

            DataSet ds = null;
            CustomerProxyService service = new CustomerProxyService();
            try
            {
                // Only the first result table's columns are used; each column name becomes both
                // text and value in every list and dropdown.
                ds = service.GetRdbColumns(GetConnectionString(false), uxTextBoxSqlQuery.Text.Trim());

                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    uxListBox_RdbColumns.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxListBox_CustomFieldRdbColumns.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxDropDownList_RdbType.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxDropDownList_RdbFirstName.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxDropDownList_RdbLastName.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxDropDownList_RdbEmail.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                    uxDropDownList_RdbName.Items.Add(new ListItem(column.ColumnName, column.ColumnName));
                }
            }
            catch (Exception ex)
            {
                // On any failure the exception message is HTML-encoded, shown in an alert once the
                // page loads, and false is returned.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "refreshColumnsJS", "alert('" + HttpUtility.HtmlEncode(ex.Message) + "');", true);
                result = false;
            }
            finally
            {
                // Runs on success and failure alike; the service is disposed through its
                // DataProxyService type.
                if (ds != null) ds.Dispose();

                if (service != null) ((DataProxyService)service).Dispose();
            }

            return result;
        }

        /// <summary>
        /// Selects the item whose value matches and leaves the selection alone when none matches,
        /// e.g. a null or removed column.
        /// </summary>
        private void InitDropDownList(DropDownList control, string value)
        {
            ListItem item = control.Items.FindByValue(value);

            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Resets all list controls to their empty state: fixed and custom field lists rebuilt,
        /// source columns and mappings cleared, and a "-1" placeholder put first in each column
        /// dropdown. EnableSynchronizationFields relies on placeholders at index 0, and FormIsValid
        /// relies on the "-1" values.
        /// </summary>
        private void InitializeFields()
        {
            PopulatecSupportColumns();
            PopulateCustomFields();

            uxListBox_RdbColumns.Items.Clear();
            uxListBox_MappedColumns.Items.Clear();
            uxListBox_CustomFieldMappedColumns.Items.Clear();
            uxListBox_CustomFieldRdbColumns.Items.Clear();

            uxDropDownList_RdbType.Items.Clear();
            uxDropDownList_RdbFirstName.Items.Clear();
            uxDropDownList_RdbLastName.Items.Clear();
            uxDropDownList_RdbEmail.Items.Clear();
            uxDropDownList_RdbName.Items.Clear();

            uxDropDownList_RdbType.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbFirstName.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbLastName.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbEmail.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbName.Items.Add(new ListItem("Select Column", "-1"));

            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(false);
            loadSpan.Type.Load = true;
            // Shows each type's name and uses its Identifier as the value, which LoadFieldValues
            // and LoadDataFromUI depend on.
            uxDropDownList_DefaultType.DataSource = AssetTypeCollectionService.Get(loadSpan);
            uxDropDownList_DefaultType.DataTextField = "Type";
            uxDropDownList_DefaultType.DataValueField = "Identifier";
            uxDropDownList_DefaultType.DataBind();
        }

        /// <summary>
        /// The fixed target fields; EnableSynchronizationFields checks for these exact strings and
        /// mappings store them as the target part.
        /// </summary>
        private void PopulatecSupportColumns()
        {
            uxListBox_cSupportColumns.Items.Clear();

            uxListBox_cSupportColumns.Items.Add(new ListItem("MFG", "MFG"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("MODEL", "MODEL"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("LOCATION", "LOCATION"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("TAG_NUMBER", "TAG_NUMBER"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("SERIAL_NUMBER", "SERIAL_NUMBER"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("DT_PURCHASE", "DT_PURCHASE"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("DT_WAR_END", "DT_WAR_END"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("DT_MAINT_END", "DT_MAINT_END"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("SYNC_KEY", "SYNC_KEY"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("UNIT_COUNT", "UNIT_COUNT"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("ITEM_COST_PRICE", "ITEM_COST_PRICE"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("UNIT_LABEL", "UNIT_LABEL"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("ITEM_LIST_PRICE", "ITEM_LIST_PRICE"));
        }

        /// <summary>
        /// Lists asset-wide custom fields by label with value "id", and type-specific ones as
        /// "Type: Label" with value "id,collectionId", the two forms LoadFieldValues and
        /// GetMappedColumns expect.
        /// </summary>
        private void PopulateCustomFields()
        {
            string itemText;
            string itemValue;
            uxListBox_CustomFieldColumns.Items.Clear();

            DataSet ds = null;

            AssetTypeLoadSpan assetTypeLoadSpan = new AssetTypeLoadSpan(false);
            assetTypeLoadSpan.CustomFieldCollectionID.Load = true;
            assetTypeLoadSpan.Type.Load = true;
            AssetTypeCollection assetTypes = AssetTypeCollectionService.Get(assetTypeLoadSpan);
            using (CustomFieldProxyService service = new CustomFieldProxyService())
            {
                // Starts with the asset-wide collection and merges in the collection of each asset
                // type that has one, all into one DataSet.
                ds = service.GetCustomFieldsInCollection(CustomCollectionType.ASSETS);

                foreach (AssetType assetType in assetTypes)
                {
                    // Types with no collection (id 0 or below) add nothing.
                    if (assetType.CustomFieldCollectionID > 0)
                        ds.Merge(service.GetCustomFieldsInCollection(assetType.CustomFieldCollectionID));
                }
            }

            ListItemCollection mappedItems = new ListItemCollection();

            // With no rows the custom field list stays empty.
            if (DataAccessHelper.DataSetContainsRows(ds))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Rows not from the asset-wide collection belong to a type's collection and
                    // get the type name as a prefix.
                    if (int.Parse(row["COLLECTION_TYPE"].ToString()) != CustomCollectionType.ASSETS.GetHashCode())
                    {
                        itemText = string.Empty;
                        itemValue = string.Empty;
                        foreach (AssetType assetType in assetTypes)
                        {
                            // The first type whose collection matches names the row, e.g. "Laptop:
                            // Warranty" with value "23,5"; a row with no matching type is not
                            // listed.
                            if(assetType.CustomFieldCollectionID == (int)row["ID_COLLECTION"])
                            {
                                itemText = string.Format("{0}: {1}", assetType.Type, row["LABEL"].ToString());
                                itemValue = string.Format("{0},{1}", row["ID"], row["ID_COLLECTION"]);
                                uxListBox_CustomFieldColumns.Items.Add(new ListItem(itemText, itemValue));
                                break;
                            }
                        }
                        
                    }
                    else
                    {
                        uxListBox_CustomFieldColumns.Items.Add(new ListItem(row["LABEL"].ToString(), row["ID"].ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Same reset and checks as uxLinkButton_RefreshColumns_Click, plus a success alert when
        /// the columns load.
        /// </summary>
        protected void uxButton_Refresh_Click(object sender, EventArgs e)
        {
            this.InitializeFields();

			string msg = "";

			if (this.uxTextBoxConnectionString.Text.Trim() == "")
				msg += "Specify the connection string.\\n";

			if (this.uxTextBoxSqlQuery.Text.Trim() == "")
				msg += "Specify the SQL query.\\n";
			else if (!this.uxTextBoxSqlQuery.Text.ToLower().StartsWith("select "))
				msg += "Specify a SQL Select query.\\n";

			if (msg.Length > 0)
			{
				ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "validation", "alert('Complete the following fields:\\n\\n" + msg + "');", true);
				return;
			}

			if (this.LoadColumnsFromRdb())
				ScriptManager.RegisterStartupScript(this, this.GetType(), "alertSuccess", "alert('Query successful. Use the Field Mappings tab to map specific fields.');", true);

            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// Needs a selection in both lists. The pair becomes one "SOURCE -&gt; FIELD" entry and
        /// both sides leave their available lists. The title is set here because AddToolTips
        /// already ran in Page_Load before this handler.
        /// </summary>
        protected void uxButton_MoveRight_Click(object sender, EventArgs e)
        {
            if (this.uxListBox_cSupportColumns.SelectedIndex == -1 || uxListBox_RdbColumns.SelectedIndex == -1) { return; }

            string itemText = uxListBox_RdbColumns.SelectedValue + " -> " + uxListBox_cSupportColumns.SelectedValue;

            ListItem addMappedItem = new ListItem(itemText, itemText);
            addMappedItem.Attributes["title"] = itemText;

            uxListBox_MappedColumns.Items.Add(addMappedItem);
            uxListBox_cSupportColumns.Items.Remove(this.uxListBox_cSupportColumns.SelectedItem);
            uxListBox_RdbColumns.Items.Remove(this.uxListBox_RdbColumns.SelectedItem);

            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// Text shows the field's label while the value keeps its ids, e.g. text "COST -&gt; Cost
        /// Price" and value "COST -&gt; 17". The source column stays available for further
        /// mappings, and sync checkboxes do not depend on custom fields.
        /// </summary>
        protected void uxButton_CustomFieldMoveRight_Click(object sender, EventArgs e)
        {
            if (this.uxListBox_CustomFieldColumns.SelectedIndex == -1 || uxListBox_CustomFieldRdbColumns.SelectedIndex == -1)
            { return; }

            string itemText = uxListBox_CustomFieldRdbColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedItem.Text;
            string itemValue = this.uxListBox_CustomFieldRdbColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedValue;

            ListItem addMappedItem = new ListItem(itemText, itemValue);
            addMappedItem.Attributes["title"] = itemText;

            uxListBox_CustomFieldMappedColumns.Items.Add(addMappedItem);
            uxListBox_CustomFieldColumns.Items.Remove(this.uxListBox_CustomFieldColumns.SelectedItem);
        }

        /// <summary>
        /// Splits the "SOURCE -&gt; FIELD" value to put both sides back at the end of their lists,
        /// so their original order is not restored.
        /// </summary>
        protected void uxButton_MoveLeft_Click(object sender, EventArgs e)
        {
            if (this.uxListBox_MappedColumns.SelectedIndex == -1) { return; }

            string[] splitValue = this.uxListBox_MappedColumns.SelectedValue.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
            ListItem rdbItem = new ListItem(splitValue[0], splitValue[0]);
            rdbItem.Attributes["title"] = splitValue[0];
            ListItem cSupportItem = new ListItem(splitValue[1], splitValue[1]);

            this.uxListBox_cSupportColumns.Items.Add(cSupportItem);
            this.uxListBox_RdbColumns.Items.Add(rdbItem);
            this.uxListBox_MappedColumns.Items.Remove(this.uxListBox_MappedColumns.SelectedItem);

            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// The text gives the display labels and the value gives the ids, e.g. "COST -&gt; Cost
        /// Price" and "COST -&gt; 17" restore an item "Cost Price" with value "17". Only the custom
        /// field goes back, since its source column never left its list.
        /// </summary>
        protected void uxButton_CustomFieldMoveLeft_Click(object sender, EventArgs e)
        {
            if (this.uxListBox_CustomFieldMappedColumns.SelectedIndex == -1) { return; }

            string[] splitValue = this.uxListBox_CustomFieldMappedColumns.SelectedItem.Text.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
            string[] splitFieldValue = this.uxListBox_CustomFieldMappedColumns.SelectedValue.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

            ListItem rdbItem = new ListItem(splitValue[0], splitFieldValue[0]);
            rdbItem.Attributes["title"] = splitValue[0];
            ListItem cSupportItem = new ListItem(splitValue[1], splitFieldValue[1]);
            cSupportItem.Attributes["title"] = splitValue[1];

            this.uxListBox_CustomFieldColumns.Items.Add(cSupportItem);
            this.uxListBox_CustomFieldMappedColumns.Items.Remove(this.uxListBox_CustomFieldMappedColumns.SelectedItem);
        }

        /// <summary>
        /// For a non-zero hidden owner id, loads only the customer's display name to show and
        /// reveals the clear link; "0" changes nothing.
        /// </summary>
        protected void uxButton_OwnerChange_Click(object sender, EventArgs e)
        {
            if (this.uxHiddenField_OwnerId.Value != "0")
            {
                CustomerLoadSpan displayNameLoadSpan = new CustomerLoadSpan(false);
                displayNameLoadSpan.DisplayName.Load = true;
                Customer owner = new Customer(int.Parse(uxHiddenField_OwnerId.Value), displayNameLoadSpan);
                uxLabel_DefaultOwner.Text = owner.DisplayName;
                uxLinkButton_ClearOwner.Style[HtmlTextWriterStyle.Display] = "inline";
            }
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            SaveDefinition();
        }

        /// <summary>
        /// Validates, saves and returns to the integration list. A duplicate name keeps the user on
        /// the page with an alert; other exceptions are not caught here.
        /// </summary>
        private void SaveDefinition()
        {
            if (FormIsValid())
            {
                try
                {
                    AssetRDBIntegrationDefinitionService.Save(CurrentDefinition);

                    // The password link is shown only when a password was stored, matching the
                    // rule LoadFieldValues uses when it loads the page.
                    if (CurrentDefinition.Password != string.Empty)
                    {
                        uxTextBoxPassword.Visible = false;
                        uxHLAssetIntegrationPassword.Visible = true;
                        uxHLAssetIntegrationPassword.NavigateUrl = string.Format("javascript:cSupport.openChangePassword('../../../../Common', 'AssetIntegrationPassword', 0,{0});", CurrentDefinition.Identifier.ToString());
                    }

                    Response.Redirect("~/Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegration.aspx?menuid=assetIntegration");
                }
                catch (DuplicateEntryException)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "validation", "alert('Duplicate entry exists. Choose a different name.');", true);
                }
            }
        }

        private void ToggleElementDisplay(HtmlControl control, bool show)
        {
            if (show)
            {
                control.Style.Add(HtmlTextWriterStyle.Display, "inline");
            }
            else
            {
                control.Style.Add(HtmlTextWriterStyle.Display, "none");
            }
        }

        private void ToggleElementDisplay(WebControl control, bool show)
        {
            if (show)
            {
                control.Style.Add(HtmlTextWriterStyle.Display, "inline");
            }
            else
            {
                control.Style.Add(HtmlTextWriterStyle.Display, "none");
            }
        }

        /// <summary>
        /// LoadDataFromUI already ran earlier in this request, so CurrentDefinition keeps the
        /// previous owner until the next postback reads the "0" written here.
        /// </summary>
        protected void uxLinkButton_ClearOwner_Click(object sender, EventArgs e)
        {
            this.uxHiddenField_OwnerId.Value = "0";
            this.uxLinkButton_ClearOwner.Style[HtmlTextWriterStyle.Display] = "none";
            this.uxLabel_DefaultOwner.Text = "Unassigned";
            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// Leaves without saving, discarding all edits on the page.
        /// </summary>
        protected void uxButton_CancelDefinition_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegration.aspx?menuid=assetIntegration");
        }

        /// <summary>
        /// Collects every missing item into one alert and returns false, so callers skip saving; an
        /// empty message means valid.
        /// </summary>
        private bool FormIsValid()
        {
            string msg = "";

            if (this.uxTextBoxConnectionString.Text.Trim() == "")
                msg += "Specify the connection string.\\n";

            // "1" is user name and password authentication. A password is required only while the
            // text box is visible, because a hidden box means one is already stored.
            if (uxRadioButtonListWindowsAuthentication.SelectedValue == "1")
            {
                if (this.uxTextBoxUserName.Text.Trim() == string.Empty)
                    msg += "Specify User Name.\\n";
                if (this.uxTextBoxPassword.Visible && (this.uxTextBoxPassword.Text.Trim() == string.Empty))
                    msg += "Specify Password.\\n";
            }

            if (this.uxTextBoxSqlQuery.Text.Trim() == "")
                msg += "Specify the SQL query.\\n";
            else if (!this.uxTextBoxSqlQuery.Text.ToLower().StartsWith("select "))
                msg += "Specify a SQL Select query.\\n";
            
            // "-1" is the "Select Column" placeholder value, so an unchosen column fails the
            // check.
            if (uxDropDownList_RdbName.SelectedValue == "-1")
                msg += "Asset Name.\\n";

            // Only the active type source is checked: the mapped column with mapping on, otherwise
            // the default type.
            if (uxToggleButtonMapType.On)
            {
                if (uxDropDownList_RdbType.SelectedValue == "-1")
                    msg += "Asset Type.\\n";
            }
            else
            {
                if (uxDropDownList_DefaultType.SelectedValue == "-1")
                    msg += "Asset Type.\\n";
            }

            if (uxToggleButtonMapOwner.On)
            {
                if (uxDropDownList_RdbFirstName.SelectedValue == "-1")
                    msg += "Owner First Name.\\n";

                if (uxDropDownList_RdbLastName.SelectedValue == "-1")
                    msg += "Owner Last Name.\\n";

                if (uxDropDownList_RdbEmail.SelectedValue == "-1")
                    msg += "Owner Email.\\n";
            }

            // SelectedIndex is -1 when no checkbox is ticked, including when every ticked item was
            // cleared for being disabled.
            if(uxCheckBoxList_Synchronization.SelectedIndex == -1)
            {
                msg += "Select at least one synchronization field.\\n";
            }

            if (msg.Length > 0)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "validation", "alert('Complete the following fields:\\n\\n" + msg + "');", true);
                return false;
            }

            return true;
        }

        #endregion
        protected void uxRadioButtonListWindowsAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes "true" or "false" in lower case so the client-side hideCredentials call
            // receives a JavaScript boolean.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "pageLoad1", string.Format("hideCredentials({0});", (uxRadioButtonListWindowsAuthentication.SelectedValue == "0").ToString().ToLower()), true);
        }
        protected void uxButton_RunSync_Click(object sender, EventArgs e)
        {
            if (this.FormIsValid())
            {
                // Set on the definition before SaveDefinition, which validates again and saves it
                // with this flag.
                this.CurrentDefinition.OverrideSchedule = true;
                this.SaveDefinition();
            }
        }
    }
}
