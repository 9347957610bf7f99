/*
 * Runs the editor for an integration definition that pulls configuration items from an external
 * database: connection settings, a SELECT query, mappings from its columns to fixed and custom
 * fields, owner rules and the set of fields to synchronize. On the first request InitializeFields
 * builds every list, then LoadFieldValues fills the controls from CurrentDefinition, which is
 * loaded by id, prefilled from a copy source or left blank. On each postback Page_Load calls
 * LoadDataFromUI before any click handler runs, so SaveDefinition and the sync button store the
 * form as posted. The definition id lives in view state, and mappings live in list box items whose
 * values take the form "column -> field".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using System.Web.UI.HtmlControls;
using System.Text;
using Fenvolia.Data.Access;
using System.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class IntegrationDefinition : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Fallback returned by DefinitionID when view state holds no id or holds something that is
        /// not an int; CurrentDefinition treats 0 as no saved record.
        /// </summary>
        private int _defaultDefinitionID = 0;
        /// <summary>
        /// Per-request cache filled on the first read of CurrentDefinition; it is not kept across
        /// postbacks, so each request rebuilds it from the id in view state.
        /// </summary>
        private ConfigurationItemIntegrationDefinition _currentDefinition;

        /// <summary>
        /// Id of the definition being edited, kept in view state so postbacks reload the same
        /// record; it stays 0 for a new definition and for a copy, so both are saved as new
        /// records.
        /// </summary>
        public int DefinitionID
        {
            get
            {
                
                    try
                    {
                        if (ViewState["DefinitionID"] == null)
                        {

                            return this._defaultDefinitionID;
                        }
                        else
                        {
                            return (int)ViewState["DefinitionID"];
                        }
                    }
                    catch (Exception ex)
                    {
                        // A value of another type under the key makes the cast throw; the
                        // exception is swallowed and the fallback is returned instead.
                        return this._defaultDefinitionID;
                    }
                
            }
            set { ViewState["DefinitionID"] = value; }
        }

        /// <summary>
        /// Builds the definition once per request. On a postback it reloads by DefinitionID or
        /// starts blank; on the first request the query string decides: id loads an existing record
        /// and stores its id, copyDefinitionID makes a blank record prefilled from the source, and
        /// neither gives a blank record. For example ?copyDefinitionID=7 yields a record labelled
        /// "Copy of " plus the source label, with DefinitionID left at 0 so Save inserts it.
        /// </summary>
        private ConfigurationItemIntegrationDefinition CurrentDefinition
        {
            get
            {
                // The span also asks for the default representative owner's display name, which
                // LoadFieldValues shows in its label.
                var loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(true);
                loadSpan.DefaultRepOwner.DisplayName.Load = true;

                if (_currentDefinition == null)
                {
                    if (IsPostBack)
                    {
                        if (this.DefinitionID != 0)
                        {
                            _currentDefinition = ConfigurationItemIntegrationDefinitionService.Get(this.DefinitionID, loadSpan);
                        }
                        else
                        {
                            _currentDefinition = new ConfigurationItemIntegrationDefinition(0, loadSpan);
                        }
                    }
                    else
                    {
                        // id wins when both id and copyDefinitionID are present; int.Parse throws
                        // FormatException on a non-numeric id.
                        if (Request.QueryString["id"] != null)
                        {
                            this.DefinitionID = int.Parse(Request.QueryString["id"]);
                            _currentDefinition = ConfigurationItemIntegrationDefinitionService.Get(this.DefinitionID, loadSpan);
                        }
                        else if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                        {
                            // Identifier 0 keeps the copy unsaved; only settings are taken from
                            // the source named by DefinitionToCoopyID, never its id.
                            _currentDefinition = new ConfigurationItemIntegrationDefinition(0, loadSpan);

                            var contract = ConfigurationItemIntegrationDefinitionService.Get(this.DefinitionToCoopyID, loadSpan);
                            _currentDefinition.Label = "Copy of " + contract.Label;
                            _currentDefinition.Active = contract.Active;
                            _currentDefinition.ConnectionString = contract.ConnectionString;
                            _currentDefinition.WindowsAuthentication = contract.WindowsAuthentication;
                            _currentDefinition.User = contract.User;
                            _currentDefinition.Password = contract.Password;
                            _currentDefinition.SQLQuery = contract.SQLQuery;
                            _currentDefinition.ConfigurationItemNameColumn = contract.ConfigurationItemNameColumn;
                            _currentDefinition.MapConfigurationItemType = contract.MapConfigurationItemType;
                            _currentDefinition.ConfigurationItemTypeColumn = contract.ConfigurationItemTypeColumn;
                            _currentDefinition.DefaultConfigurationItemType = contract.DefaultConfigurationItemType;
                            _currentDefinition.MapConfigurationItemStatus = contract.MapConfigurationItemStatus;
                            _currentDefinition.ConfigurationItemStatusColumn = contract.ConfigurationItemStatusColumn;
                            _currentDefinition.DefaultConfigurationItemStatus = contract.DefaultConfigurationItemStatus;
                            _currentDefinition.MapOwner = contract.MapOwner;
                            _currentDefinition.MapOwnerType = contract.MapOwnerType;
                            _currentDefinition.OwnerFirstNameColumn = contract.OwnerFirstNameColumn;
                            _currentDefinition.OwnerLastNameColumn = contract.OwnerLastNameColumn;
                            _currentDefinition.OwnerEmailColumn = contract.OwnerEmailColumn;
                            _currentDefinition.DefaultCustomerOwner = contract.DefaultCustomerOwner;
                            _currentDefinition.CreateCustomerOwner = contract.CreateCustomerOwner;
                            // Mapping strings are copied as they are, so LoadFieldValues rebuilds
                            // the copy's mapped lists from the same "column,field" entries.
                            _currentDefinition.MappedColumns = contract.MappedColumns;
                            _currentDefinition.MappedCustomFieldColumns = contract.MappedCustomFieldColumns;
                            _currentDefinition.SyncFields = contract.SyncFields;
                            _currentDefinition.AgentThreshold = contract.AgentThreshold;

                        }
                        else
                        {
                            _currentDefinition = new ConfigurationItemIntegrationDefinition(0, loadSpan);
                        }
                    }
                }
                return _currentDefinition;
            }
        }

        /// <summary>
        /// Gets a value indicating if the definition is flagged for cloning
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [allow copy]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCopy
        {
            get
            {
                // Request[...] searches the query string, form and cookies; a key that is present
                // but empty counts as not a copy.
                if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                {
                    return true;
                }
                else { return false; }
            }
        }

        /// <summary>
        /// Id of the definition being copied, parsed from the query string, or 0 when the page is
        /// not a copy. Besides prefilling CurrentDefinition it is used to fetch the stored
        /// password, because on postbacks the copy is rebuilt blank from id 0.
        /// </summary>
        public int DefinitionToCoopyID
        {
            get
            {
                if (Request["copyDefinitionID"] != null && Request["copyDefinitionID"] != string.Empty)
                {
                    return int.Parse(Request.QueryString["copyDefinitionID"]);
                }
                else { return 0; }
            }
        }

        /// <summary>
        /// Page_Load runs before the click handlers, so on a postback LoadDataFromUI has already
        /// moved every control value into CurrentDefinition by the time Save or RunSync use it. On
        /// the first request the lists are built first, because LoadFieldValues selects and removes
        /// items in them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitializeFields();
                // Existing records and copies are filled from the definition; a brand-new one
                // keeps the defaults InitializeFields set.
                if (!CurrentDefinition.IsNew || IsCopy)
                {
                    // view/edit
                    LoadFieldValues();
                }
                else
                { // new
                    // Selects the first authentication option for a new definition; LoadDataFromUI
                    // reads the value "0" as Windows authentication.
                    uxRadioButtonListWindowsAuthentication.SelectedIndex = 0;
                }
            }
            else
            {
                LoadDataFromUI();
            }
            // Tooltips and checkbox states are recomputed on every request, after the controls
            // hold this stage's values.
            AddToolTips();
            EnableSynchronizationFields();
        }

        /// <summary>
        /// Copies each item's text into its title attribute so long column names can be read on
        /// hover; ListItem attributes are not kept in view state, so this must run again on every
        /// request.
        /// </summary>
        private void AddToolTips()
        {

            foreach (ListItem i in uxListBox_MappedColumns.Items)
            { 
                i.Attributes["title"] = i.Text;
            }

            foreach (ListItem i in uxListBox_CustomFieldMappedColumns.Items)
            {
                i.Attributes["title"] = i.Text;
            }

            foreach (ListItem i in uxListBox_CustomFieldColumns.Items)
            {
                i.Attributes["title"] = i.Text;
            }
            foreach (ListItem i in uxListBox_RdbColumns.Items)
            {
                i.Attributes["title"] = i.Text;
            }

            foreach (ListItem i in uxListBox_CustomFieldRdbColumns.Items)
            {
                i.Attributes["title"] = i.Text;
            }
        }

        /// <summary>
        /// Enables a synchronization checkbox only when its field has a source: Name needs a name
        /// column, Type and Status need their mapping toggle plus a column, Owner needs its toggle
        /// plus all three name and email columns, and each of the five fixed fields must be mapped.
        /// Index 0 of every column drop-down is the "Select Column" placeholder from
        /// InitializeFields, so SelectedIndex != 0 means a real column is chosen.
        /// </summary>
        private void EnableSynchronizationFields()
        {
            bool ownerEnabled = false;

            if (uxToggleButtonMapOwner.On && uxDropDownList_RdbFirstName.SelectedIndex != 0 &&
                uxDropDownList_RdbLastName.SelectedIndex != 0 && uxDropDownList_RdbEmail.SelectedIndex != 0)
            {
                ownerEnabled = true;
            }

            // FindByValue returns null when no checkbox carries the value, so the checkbox list
            // must hold an item for each field set here.
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.Name.ToString()).Enabled = (uxDropDownList_RdbName.SelectedIndex != 0);
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.Type.ToString()).Enabled = uxToggleButtonMapType.On &&
                (uxDropDownList_RdbType.SelectedIndex != 0);
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.Owner.ToString()).Enabled = ownerEnabled;
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.Status.ToString()).Enabled = uxToggleButtonMapStatus.On
                && (uxDropDownList_RdbStatus.SelectedIndex != 0);
            // ContainsListItem is true while the field is still unmapped, so the negation enables
            // the checkbox once MoveRight has taken the field out of the available list.
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.Location.ToString()).Enabled = !ContainsListItem(ConfigurationItemIntegrationFields.Location.ToString());
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.WarrantyEndDate.ToString()).Enabled = !ContainsListItem(ConfigurationItemIntegrationFields.WarrantyEndDate.ToString());
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.MaintenanceEndDate.ToString()).Enabled = !ContainsListItem(ConfigurationItemIntegrationFields.MaintenanceEndDate.ToString());
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.SynchronizationKey.ToString()).Enabled = !ContainsListItem(ConfigurationItemIntegrationFields.SynchronizationKey.ToString());
            this.uxCheckBoxList_Synchronization.Items.FindByValue(ConfigurationItemIntegrationFields.LeaseEndDate.ToString()).Enabled = !ContainsListItem(ConfigurationItemIntegrationFields.LeaseEndDate.ToString());

            // clear checkbox selection for disabled items
            foreach (ListItem li in this.uxCheckBoxList_Synchronization.Items)
            {
                // Unchecking disabled items keeps GetSyncValue from saving a field that has lost
                // its source.
                if (!li.Enabled) li.Selected = false;
            }
        }

        /// <summary>
        /// Rebuilds the lists and, if the connection string and query pass the checks, refills the
        /// source columns from a live run of the query. InitializeFields runs before the checks, so
        /// existing mappings are cleared even when the alert is shown.
        /// </summary>
        protected void uxLinkButton_RefreshColumns_Click(object sender, EventArgs e)
        {
            this.InitializeFields();
            // verify connection string and SQL query are specified
            string fieldsEmpty = "";
            if (uxTextBoxConnectionString.Text.Trim() == "")
            {
                // The doubled backslash puts a literal \n into the script, which JavaScript turns
                // into a line break inside the alert.
                fieldsEmpty += "Specify the connection string.\\n";
            }
            if (uxTextBoxSqlQuery.Text.Trim() == "")
            {
                fieldsEmpty += "Specify the SQL query.\\n";
            }
            else if (!uxTextBoxSqlQuery.Text.ToLower().StartsWith("select "))
            {
                fieldsEmpty += "Specify a SQL Select query.\\n";
            }
            if (fieldsEmpty.Length > 0)
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "validation", "alert('Complete the following fields:\\n\\n" + fieldsEmpty + "');", true);
                return;
            }
            this.LoadColumnsFromRdb();
            this.EnableSynchronizationFields();
        }

        /// <summary>
        /// True while the fixed field with this value is still offered as unmapped.
        /// </summary>
        private bool ContainsListItem(string itemValue)
        {
            return (this.uxListBox_cSupportColumns.Items.FindByValue(itemValue) != null);
        }

        /// <summary>
        /// Fills the controls from CurrentDefinition on the first request. It relies on
        /// InitializeFields having run, because it selects items in and removes items from the
        /// lists built there; source columns only appear if the stored query can be run again here.
        /// </summary>
        private void LoadFieldValues()
        {
            uxTextBoxDefinitionName.Text = this.CurrentDefinition.Label;
            uxTextBoxConnectionString.Text = this.CurrentDefinition.ConnectionString;

            if (this.CurrentDefinition.WindowsAuthentication)
            {
                uxRadioButtonListWindowsAuthentication.Items[0].Selected = true;
            }
            else if (!this.CurrentDefinition.WindowsAuthentication)
            {
                uxRadioButtonListWindowsAuthentication.Items[1].Selected = true;
                uxTextBoxUserName.Text = this.CurrentDefinition.User;

                // With no stored password the box is shown for entry; otherwise it is hidden and a
                // link opens the change-password dialog for this identifier. Visible is kept in
                // view state, and a hidden box tells LoadDataFromUI, GetConnectionString and
                // FormIsValid to use the stored password.
                if(string.IsNullOrEmpty(this.CurrentDefinition.Password))
                {
                    this.uxTextBoxPassword.Visible = true;
                    this.uxHyperLinkIntegrationPassword.Visible = false;
                }
                else
                {
                    this.uxTextBoxPassword.Visible = false;
                    this.uxHyperLinkIntegrationPassword.Visible = true;
                    this.uxHyperLinkIntegrationPassword.NavigateUrl = String.Format("javascript:cSupport.openChangePassword('../../../../Common', 'cmdbIntegrationPassword', 0,{0});", this.CurrentDefinition.Identifier.ToString());
                }

            }
 
            uxTextBoxSqlQuery.Text = this.CurrentDefinition.SQLQuery;
            // Columns are fetched only when the stored query passes the same SELECT test the
            // refresh buttons use; a failed run shows an alert and leaves the column drop-downs
            // with only their placeholders.
            if (this.CurrentDefinition.ConnectionString != string.Empty && this.CurrentDefinition.SQLQuery != String.Empty && this.CurrentDefinition.SQLQuery.ToLower().StartsWith("select "))
            {
                LoadColumnsFromRdb();
            }
            // Each call selects the stored value when the list has it; a column the query no
            // longer returns leaves the placeholder selected.
            InitDropDownList(uxDropDownList_RdbName, CurrentDefinition.ConfigurationItemNameColumn);
            InitDropDownList(uxDropDownList_RdbType, CurrentDefinition.ConfigurationItemTypeColumn);
            InitDropDownList(uxDropDownList_RdbStatus, CurrentDefinition.ConfigurationItemStatusColumn);
            // Default type and status are matched by identifier; one with no matching item leaves
            // the "-1" placeholder selected.
            InitDropDownList(uxDropDownList_DefaultType, CurrentDefinition.DefaultConfigurationItemType.Identifier.ToString());
            InitDropDownList(uxDropDownList_DefaultStatus, CurrentDefinition.DefaultConfigurationItemStatus.Identifier.ToString());
            InitDropDownList(uxDropDownList_RdbFirstName, CurrentDefinition.OwnerFirstNameColumn);
            InitDropDownList(uxDropDownList_RdbLastName, CurrentDefinition.OwnerLastNameColumn);
            InitDropDownList(uxDropDownList_RdbEmail, CurrentDefinition.OwnerEmailColumn);
            InitDropDownList(uxDropDownListSyncInterval, CurrentDefinition.AgentThreshold.ToString());

            uxToggleButtonMapType.On = CurrentDefinition.MapConfigurationItemType;
            uxToggleButton_CreateType.On = CurrentDefinition.CreateType;
            uxToggleButtonMapStatus.On = CurrentDefinition.MapConfigurationItemStatus;
            uxToggleButton_CreateStatus.On = CurrentDefinition.CreateStatus;
            uxToggleButtonMapOwner.On = CurrentDefinition.MapOwner;
            // A MapOwnerType of 0 keeps the Customer option InitializeFields selected; otherwise
            // the option whose value is the type's int value is selected instead.
            if (CurrentDefinition.MapOwnerType != 0)
            {
                uxRadioButtonList_OwnerMapType.ClearSelection();
                uxRadioButtonList_OwnerMapType.Items.FindByValue(((int)this.CurrentDefinition.MapOwnerType).ToString()).Selected = true;
            }

            uxToggleButtonCreateNewCustomer.On = CurrentDefinition.CreateCustomerOwner;
            uxToggleButtonIsActive.On = this.CurrentDefinition.Active;

            uxHiddenField_CustomerOwnerId.Value = CurrentDefinition.DefaultCustomerOwner.Identifier.ToString();
            uxHiddenField_RepOwnerId.Value = CurrentDefinition.DefaultRepOwner.Identifier.ToString();

            // Only the label for the chosen owner type is filled, and only when that owner is a
            // saved record.
            if (this.CurrentDefinition.MapOwnerType == EntityTypes.Customer && !CurrentDefinition.DefaultCustomerOwner.IsNew)
            {
                uxLabel_DefaultCustomerOwner.Text = this.CurrentDefinition.DefaultCustomerOwner.DisplayName;
            }
            else if (this.CurrentDefinition.MapOwnerType == EntityTypes.SupportRepresentative && !CurrentDefinition.DefaultRepOwner.IsNew)
            {
                uxLabel_DefaultRepOwner.Text = this.CurrentDefinition.DefaultRepOwner.DisplayName;
            }

            // Custom field mappings are stored as "column,fieldId" for shared fields or
            // "column,fieldId,collectionId" for a type's own fields, joined by ';'. For
            // "Serial,12,4" the item with value "12,4" is found, a mapped item with value "Serial
            // -> 12,4" and text "Serial -> " plus that item's text is added, and the field leaves
            // the available list.
            string[] columns = CurrentDefinition.MappedCustomFieldColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in columns)
            {
                string[] mappedCol = item.Split(',');

                ListItem customFieldListItem = null;
                string cSupportValue = string.Empty;
                if (mappedCol.Length > 2)
                {
                    customFieldListItem = uxListBox_CustomFieldColumns.Items.FindByValue(string.Format("{0},{1}", mappedCol[1], mappedCol[2]));
                    cSupportValue = mappedCol[0] + " -> " + mappedCol[1] + "," + mappedCol[2];
                }
                else
                {
                    customFieldListItem = uxListBox_CustomFieldColumns.Items.FindByValue(mappedCol[1]);
                    cSupportValue = mappedCol[0] + " -> " + mappedCol[1];
                }


                // A stored field that no longer exists is skipped, so its mapping is dropped when
                // the definition is next saved.
                if (customFieldListItem != null)
                {

                    string Value = mappedCol[0] + " -> " + customFieldListItem.Text;
                    ListItem mapped = new ListItem(Value, cSupportValue);

                    uxListBox_CustomFieldMappedColumns.Items.Add(mapped);
                    uxListBox_CustomFieldColumns.Items.Remove(customFieldListItem);
                }
            }

            // Fixed-field mappings are rebuilt the same way, but each stored field must still be
            // in uxListBox_cSupportColumns, because its text is read without a null check.
            columns = CurrentDefinition.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in columns)
            {
                /** MAPPEDCOLUMNS FORMAT **/
                // rdb,cSupport;rdb,cSupport
                string[] mappedCol = item.Split(',');

                ListItem rdbListItem = uxListBox_RdbColumns.Items.FindByValue(mappedCol[0]);
                ListItem customListItem = uxListBox_cSupportColumns.Items.FindByValue(mappedCol[1]);
                string Value = mappedCol[0] + " -> " + customListItem.Text;
                string customValue = mappedCol[0] + " -> " + mappedCol[1];

                ListItem mapped = new ListItem(Value, customValue);
                uxListBox_MappedColumns.Items.Add(mapped);
                uxListBox_RdbColumns.Items.Remove(rdbListItem);
                uxListBox_cSupportColumns.Items.Remove(customListItem);
            }

            // Each checkbox value is parsed back to a field and ticked when ANDing it with
            // SyncFields is non-zero, the reverse of the sum GetSyncValue builds.
            ConfigurationItemIntegrationFields value = this.CurrentDefinition.SyncFields;
            foreach (ListItem li in uxCheckBoxList_Synchronization.Items)
            {
                ConfigurationItemIntegrationFields columnType = (ConfigurationItemIntegrationFields)int.Parse(li.Value);
                if ((columnType & value) > 0)
                {
                    li.Selected = true;
                }
                else
                {
                    li.Selected = false;
                }
            }

        }

        /// <summary>
        /// Copies every control value onto CurrentDefinition on each postback, so the object
        /// mirrors what was posted; nothing is stored until SaveDefinition calls the service.
        /// Because it runs in Page_Load, before click handlers, it sees the mapping lists as they
        /// stood after the previous postback.
        /// </summary>
        private void LoadDataFromUI()
        {
            this.CurrentDefinition.Label = this.uxTextBoxDefinitionName.Text.Trim();
            this.CurrentDefinition.Active = this.uxToggleButtonIsActive.On;
            this.CurrentDefinition.ConnectionString = this.uxTextBoxConnectionString.Text.Trim();

            // Value "0" means Windows authentication; user and password are only read from the
            // form for the other option, so switching to Windows leaves the values already on the
            // object.
            this.CurrentDefinition.WindowsAuthentication = (uxRadioButtonListWindowsAuthentication.SelectedValue == "0");

            if (!this.CurrentDefinition.WindowsAuthentication)
            {
                this.CurrentDefinition.User = this.uxTextBoxUserName.Text.Trim();

                if (this.uxTextBoxPassword.Visible == true)
                {
                    // A visible box means a password is being entered; it is stored as Base64 of
                    // its UTF-8 bytes, the form GetConnectionString decodes. For example "pw"
                    // becomes "cHc=".
                    this.CurrentDefinition.Password = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.uxTextBoxPassword.Text.Trim()));
                }
                else if (this.uxTextBoxPassword.Visible == false && IsCopy)
                {
                    var loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
                    loadSpan.Password.Load = true;
                    var IDefinition = ConfigurationItemIntegrationDefinitionService.Get(this.DefinitionToCoopyID, loadSpan);

                    this.CurrentDefinition.Password = IDefinition.Password;
                }

            }
            this.CurrentDefinition.SQLQuery = uxTextBoxSqlQuery.Text.Trim();
            this.CurrentDefinition.ConfigurationItemNameColumn = uxDropDownList_RdbName.SelectedValue;
            this.CurrentDefinition.MapConfigurationItemType = uxToggleButtonMapType.On;
            this.CurrentDefinition.CreateType = uxToggleButton_CreateType.On;
            this.CurrentDefinition.ConfigurationItemTypeColumn = uxDropDownList_RdbType.SelectedValue;
            this.CurrentDefinition.MapConfigurationItemStatus = uxToggleButtonMapStatus.On;
            this.CurrentDefinition.CreateStatus = uxToggleButton_CreateStatus.On;
            this.CurrentDefinition.ConfigurationItemStatusColumn = uxDropDownList_RdbStatus.SelectedValue;
            // The "-1" placeholder becomes identifier 0, so an unselected default is saved as an
            // empty reference rather than -1.
            int valueDefaultType = int.Parse(this.uxDropDownList_DefaultType.SelectedValue);
            this.CurrentDefinition.DefaultConfigurationItemType = new ConfigurationItemType(valueDefaultType == -1 ? 0 : valueDefaultType);
            int valueDefaultStatus = int.Parse(this.uxDropDownList_DefaultStatus.SelectedValue);
            this.CurrentDefinition.DefaultConfigurationItemStatus = new ConfigurationItemStatus(valueDefaultStatus == -1 ? 0 : valueDefaultStatus);
            this.CurrentDefinition.MapOwner = uxToggleButtonMapOwner.On;

            // Only the owner of the chosen type is kept; the other becomes an empty entity, and
            // customer creation is turned off for representative owners. The hidden field must
            // hold an integer for int.Parse; ClearOwner and LoadFieldValues write "0" or an
            // identifier into it.
            if (uxRadioButtonList_OwnerMapType.SelectedValue == EntityTypes.Customer.ToString())
            {
                this.CurrentDefinition.MapOwnerType = EntityTypes.Customer;
                this.CurrentDefinition.CreateCustomerOwner = uxToggleButtonCreateNewCustomer.On;
                this.CurrentDefinition.DefaultCustomerOwner = new Customer(int.Parse(uxHiddenField_CustomerOwnerId.Value));
                this.CurrentDefinition.DefaultRepOwner = new SupportRepresentative();
            }
            else
            {
                this.CurrentDefinition.MapOwnerType = EntityTypes.SupportRepresentative;
                this.CurrentDefinition.CreateCustomerOwner = false;
                this.CurrentDefinition.DefaultCustomerOwner = new Customer();
                this.CurrentDefinition.DefaultRepOwner = new SupportRepresentative(int.Parse(uxHiddenField_RepOwnerId.Value));
            }

            this.CurrentDefinition.OwnerFirstNameColumn = uxDropDownList_RdbFirstName.SelectedValue;
            this.CurrentDefinition.OwnerLastNameColumn = uxDropDownList_RdbLastName.SelectedValue;
            this.CurrentDefinition.OwnerEmailColumn = uxDropDownList_RdbEmail.SelectedValue;

            // The mapping lists are flattened back into the stored string formats that
            // LoadFieldValues parses.
            this.CurrentDefinition.MappedColumns = GetMappedColumns();
            this.CurrentDefinition.MappedCustomFieldColumns = GetMappedCustomFieldColumns();
            this.CurrentDefinition.SyncFields = (ConfigurationItemIntegrationFields)GetSyncValue();
            this.CurrentDefinition.AgentThreshold = int.Parse(this.uxDropDownListSyncInterval.SelectedValue);
        }

        /// <summary>
        /// Turns each mapped value "column -&gt; field" into "column,field" and joins them with
        /// ';', dropping the trailing separator. For example "Host -&gt; A" and "Tag -&gt; B" give
        /// "Host,A;Tag,B", and an empty list gives an empty string. Column names holding ',', ';'
        /// or " -&gt; " would not split back the same way on load.
        /// </summary>
        private string GetMappedColumns()
        {
            StringBuilder returnString = new StringBuilder();
            foreach (ListItem li in uxListBox_MappedColumns.Items)
            {

                string[] s = li.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

                returnString.AppendFormat("{0},{1};", s[0], s[1]);
            }

            return returnString.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Same flattening for custom fields; a type field's value already holds a comma, so
        /// "Serial -&gt; 12,4" becomes "Serial,12,4", the three-part form LoadFieldValues
        /// recognises.
        /// </summary>
        private string GetMappedCustomFieldColumns()
        {
            StringBuilder returnString = new StringBuilder();
            foreach (ListItem li in uxListBox_CustomFieldMappedColumns.Items)
            {
                string[] s = li.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

                returnString.AppendFormat("{0},{1};", s[0], s[1]);
            }
            return returnString.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Adds the constant of each checked synchronization field to build the stored field set; a
        /// checked value matching none of the listed constants adds nothing. Checking only Name and
        /// Status returns Name + Status, which LoadFieldValues later decodes with a bitwise AND.
        /// </summary>
        private int GetSyncValue()
        {
            int returnValue = 0;
            foreach (ListItem li in uxCheckBoxList_Synchronization.Items)
            {
                if (li.Selected)
                {
                    var col = (ConfigurationItemIntegrationFields)int.Parse(li.Value);

                    switch ((int)col)
                    {
                        case ConfigurationItemIntegrationFields.Name:
                            returnValue += ConfigurationItemIntegrationFields.Name;
                            break;
                        case ConfigurationItemIntegrationFields.Type:
                            returnValue += ConfigurationItemIntegrationFields.Type;
                            break;
                        case ConfigurationItemIntegrationFields.Owner:
                            returnValue += ConfigurationItemIntegrationFields.Owner;
                            break;
                        case ConfigurationItemIntegrationFields.Location:
                            returnValue += ConfigurationItemIntegrationFields.Location;
                            break;
                        case ConfigurationItemIntegrationFields.Status:
                            returnValue += ConfigurationItemIntegrationFields.Status;
                            break;
                        case ConfigurationItemIntegrationFields.WarrantyEndDate:
                            returnValue += ConfigurationItemIntegrationFields.WarrantyEndDate;
                            break;
                        case ConfigurationItemIntegrationFields.MaintenanceEndDate:
                            returnValue += ConfigurationItemIntegrationFields.MaintenanceEndDate;
                            break;
                        case ConfigurationItemIntegrationFields.SynchronizationKey:
                            returnValue += ConfigurationItemIntegrationFields.SynchronizationKey;
                            break;
                        case ConfigurationItemIntegrationFields.LeaseEndDate:
                            returnValue += ConfigurationItemIntegrationFields.LeaseEndDate;
                            break;
                        default:
                            break;
                    }

                }
            }

            return returnValue;
        }

        /// <summary>
        /// Writes the current text into the rendered value attribute so the password box keeps what
        /// was typed across a postback; a TextBox in password mode does not render its text
        /// otherwise.
        /// </summary>
        protected void uxTextBoxPasswordPreRender(object sender, EventArgs e)
        {
            this.uxTextBoxPassword.Attributes["value"] = this.uxTextBoxPassword.Text;
        }

        /// <summary>
        /// Builds the connection string used to run the query: the typed string, a ';' if it lacks
        /// one, then either Trusted_Connection=True for Windows authentication, unless already
        /// present in any case, or User Id and Password parts, each left out when empty.
        /// "Server=s;Database=d" with user "u" and password "p" gives "Server=s;Database=d;User
        /// Id=u;Password=p;". forDisplay swaps the password for asterisks.
        /// </summary>
        private string GetConnectionString(bool forDisplay)
        {
            StringBuilder returnString = new StringBuilder(this.uxTextBoxConnectionString.Text.Trim());
            string user = uxTextBoxUserName.Text.Trim();
            string password;
            if (forDisplay)
            {
                password = "******";
            }
            else
            {
                // With the box hidden the stored password is fetched from the copy source or from
                // this definition, then decoded from Base64 back to plain text.
                if (this.uxTextBoxPassword.Visible == true)
                {
                    password = this.uxTextBoxPassword.Text.Trim();
                }
                else
                {
                    var loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
                    loadSpan.Password.Load = true;
                    var IDefinition = ConfigurationItemIntegrationDefinitionService.Get((IsCopy ? this.DefinitionToCoopyID : this.CurrentDefinition.Identifier), loadSpan);

                    password = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(IDefinition.Password));
                }
            }
            returnString.Append((returnString.ToString().EndsWith(";") ? string.Empty : ";"));
            if (uxRadioButtonListWindowsAuthentication.SelectedValue == "0")
            {
                if (!returnString.ToString().ToLower().Contains("trusted_connection"))
                {
                    returnString.Append("Trusted_Connection=True;");
                }
            }
            else
            {
                returnString.Append((user == string.Empty ? string.Empty : string.Format("User Id={0};", user)));
                returnString.Append((password == string.Empty ? string.Empty : string.Format("Password={0};", password)));
            }
            return returnString.ToString();
        }

        /// <summary>
        /// Runs the query through the proxy service and appends each column of the first returned
        /// table to both source-column list boxes and all six column drop-downs. It only appends,
        /// so callers run InitializeFields first to avoid duplicates. Any exception is shown in an
        /// alert with its message HTML-encoded and yields false; the data set is disposed either
        /// way.
        /// </summary>
        private bool LoadColumnsFromRdb()
        {
            bool success = true;
            DataSet ds = null;

            using (CustomerProxyService _cpService = new CustomerProxyService())
            {
                try
                {
                    ds = _cpService.GetRdbColumns(this.GetConnectionString(false), uxTextBoxSqlQuery.Text.Trim());
                    foreach (DataColumn item in ds.Tables[0].Columns)
                    {
                        uxListBox_RdbColumns.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxListBox_CustomFieldRdbColumns.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbType.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbStatus.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbFirstName.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbLastName.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbEmail.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                        uxDropDownList_RdbName.Items.Add(new ListItem(item.ColumnName, item.ColumnName));
                    }
                }
                catch (Exception ex)
                {
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "refreshColumnsJS", "alert('" + HttpUtility.HtmlEncode(ex.Message) + "');", true);
                    success = false;
                }
                finally
                {
                    if (ds != null)
                        ds.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Selects the item whose value equals the stored value; a missing value leaves the current
        /// selection, which after InitializeFields is the placeholder.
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
        /// Resets every list: fixed and custom fields offered again, mapped and source-column lists
        /// empty, each column drop-down holding only the "-1" placeholder at index 0, default type
        /// and status re-bound with their own "-1" placeholder, and Customer chosen as owner type.
        /// FormIsValid, EnableSynchronizationFields and LoadDataFromUI test for these "-1" values
        /// and index-0 positions.
        /// </summary>
        private void InitializeFields()
        {
            this.PopulatecSupportColumns();
            this.PopulateCustomFields();
            uxListBox_RdbColumns.Items.Clear();
            uxListBox_MappedColumns.Items.Clear();
            uxListBox_CustomFieldMappedColumns.Items.Clear();
            uxListBox_CustomFieldRdbColumns.Items.Clear();

            uxDropDownList_RdbType.Items.Clear();
            uxDropDownList_RdbStatus.Items.Clear();
            uxDropDownList_RdbFirstName.Items.Clear();
            uxDropDownList_RdbLastName.Items.Clear();
            uxDropDownList_RdbEmail.Items.Clear();
            uxDropDownList_RdbName.Items.Clear();

            uxDropDownList_RdbType.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbStatus.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbFirstName.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbLastName.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbEmail.Items.Add(new ListItem("Select Column", "-1"));
            uxDropDownList_RdbName.Items.Add(new ListItem("Select Column", "-1"));

            var typeLoadSpan = new ConfigurationItemTypeLoadSpan(false);
            typeLoadSpan.Name.Load = true;
            uxDropDownList_DefaultType.Items.Clear();
            uxDropDownList_DefaultType.DataSource = ConfigurationItemTypeCollectionService.Get(typeLoadSpan);
            uxDropDownList_DefaultType.DataTextField = "Name";
            uxDropDownList_DefaultType.DataValueField = "Identifier";
            uxDropDownList_DefaultType.DataBind();
            uxDropDownList_DefaultType.Items.Insert(0, new ListItem("Select Type", "-1"));

            var statusLoadSpan = new ConfigurationItemStatusLoadSpan(false);
            statusLoadSpan.Label.Load = true;

            uxDropDownList_DefaultStatus.Items.Clear();
            uxDropDownList_DefaultStatus.DataSource = ConfigurationItemStatusCollectionService.Get(statusLoadSpan);
            uxDropDownList_DefaultStatus.DataTextField = "Label";
            uxDropDownList_DefaultStatus.DataValueField = "Identifier";
            uxDropDownList_DefaultStatus.DataBind();
            uxDropDownList_DefaultStatus.Items.Insert(0, new ListItem("Select Status", "-1"));

            uxRadioButtonList_OwnerMapType.Items.Clear();
            uxRadioButtonList_OwnerMapType.Items.Add(new ListItem(EntityTypes.CustomerStringValue, EntityTypes.Customer.ToString()));
            uxRadioButtonList_OwnerMapType.Items.Add(new ListItem("Support Representative", EntityTypes.SupportRepresentative.ToString()));
            uxRadioButtonList_OwnerMapType.Items[0].Selected = true;
        }

        /// <summary>
        /// The five fixed fields a source column can map to; their values are the field constants,
        /// which MoveLeft parses back and EnableSynchronizationFields looks up.
        /// </summary>
        private void PopulatecSupportColumns()
        {
            uxListBox_cSupportColumns.Items.Clear();
            uxListBox_cSupportColumns.Items.Add(new ListItem(ConfigurationItemIntegrationFields.LocationStringValue, ConfigurationItemIntegrationFields.Location.ToString()));
            uxListBox_cSupportColumns.Items.Add(new ListItem("Warranty End Date", ConfigurationItemIntegrationFields.WarrantyEndDate.ToString()));
            uxListBox_cSupportColumns.Items.Add(new ListItem("Maintenance End Date", ConfigurationItemIntegrationFields.MaintenanceEndDate.ToString()));
            uxListBox_cSupportColumns.Items.Add(new ListItem("Synchronization Key", ConfigurationItemIntegrationFields.SynchronizationKey.ToString()));
            uxListBox_cSupportColumns.Items.Add(new ListItem("Lease End Date", ConfigurationItemIntegrationFields.LeaseEndDate.ToString()));
        }

        /// <summary>
        /// Lists custom fields from the shared configuration item collection and from each type's
        /// own collection. Shared fields take the field ID as value; type fields take
        /// "ID,collectionID" and the text "TypeName: Label", which is how LoadFieldValues tells
        /// them apart. A type field whose collection matches no type is left out.
        /// </summary>
        private void PopulateCustomFields()
        {
            this.uxListBox_CustomFieldColumns.Items.Clear();

            DataSet ds = null;
            var loadSpan = new ConfigurationItemTypeLoadSpan(false);
            loadSpan.CustomFieldCollectionIdentifier.Load = true;
            loadSpan.Name.Load = true;
            var configurationItemTypes = ConfigurationItemTypeCollectionService.Get(loadSpan);
            using (var proxy = new CustomFieldProxyService())
            {

                // Each type's fields are merged into this data set; types whose collection
                // identifier is 0 or less have no own collection and are skipped.
                ds = proxy.GetCustomFieldsInCollection(CustomCollectionType.CONFIGURATION_ITEMS);

                foreach (ConfigurationItemType configurationItemType in configurationItemTypes)
                {
                    if (configurationItemType.CustomFieldCollectionIdentifier > 0)
                        ds.Merge(proxy.GetCustomFieldsInCollection(configurationItemType.CustomFieldCollectionIdentifier));
                }
            }

            if (DataAccessHelper.DataSetContainsRows(ds))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (int.Parse(row["COLLECTION_TYPE"].ToString()) != (int)CustomCollectionType.CONFIGURATION_ITEMS)
                    {
                        string text = string.Empty;
                        string value = string.Empty;
                        foreach (ConfigurationItemType configurationItemType in configurationItemTypes)
                        {
                            // The first type using this collection supplies the prefix, and break
                            // keeps later types from adding the same field again.
                            if (configurationItemType.CustomFieldCollectionIdentifier == (int)row["ID_COLLECTION"])
                            {
                                text = string.Format("{0}: {1}", configurationItemType.Name, row["LABEL"].ToString());
                                value = string.Format("{0},{1}", row["ID"], row["ID_COLLECTION"]);
                                this.uxListBox_CustomFieldColumns.Items.Add(new ListItem(text, value));
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.uxListBox_CustomFieldColumns.Items.Add(new ListItem(row["LABEL"].ToString(), row["ID"].ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Same checks and reset as uxLinkButton_RefreshColumns_Click, but confirms a successful
        /// query with an alert.
        /// </summary>
        protected void uxButton_Refresh_Click(object sender, EventArgs e)
        {
            this.InitializeFields();
            // verify connection string and SQL query are specified
            string fieldsEmpty = "";
            if (uxTextBoxConnectionString.Text.Trim() == "")
            {
                fieldsEmpty += "Specify the connection string.\\n";
            }
            if (uxTextBoxSqlQuery.Text.Trim() == "")
            {
                fieldsEmpty += "Specify the SQL query.\\n";
            }
            else if (!uxTextBoxSqlQuery.Text.ToLower().StartsWith("select "))
            {
                fieldsEmpty += "Specify a SQL Select query.\\n";
            }
            if (fieldsEmpty.Length > 0)
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "validation", "alert('Complete the following fields:\\n\\n" + fieldsEmpty + "');", true);
                return;
            }
            if (LoadColumnsFromRdb())
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertSuccess", "alert('Query successful. Use the Field Mappings tab to map specific fields.');", true);
            }
            EnableSynchronizationFields();
        }

        /// <summary>
        /// Maps the selected source column to the selected fixed field. The item's text shows both
        /// labels while its value holds "column -&gt; fieldValue", the form GetMappedColumns
        /// splits. Both picks leave their lists, so each column and each fixed field maps once, and
        /// the sync checkboxes are refreshed so the newly mapped field becomes selectable.
        /// </summary>
        protected void uxButton_MoveRight_Click(object sender, EventArgs e)
        {
            if (uxListBox_cSupportColumns.SelectedIndex == -1 || uxListBox_RdbColumns.SelectedIndex == -1)
            {
                return;
            }
            string Value = uxListBox_RdbColumns.SelectedItem.Text + " -> " + uxListBox_cSupportColumns.SelectedItem.Text;
            string customValue = uxListBox_RdbColumns.SelectedValue + " -> " + uxListBox_cSupportColumns.SelectedValue;
            ListItem mapped = new ListItem(Value, customValue);
            mapped.Attributes["title"] = Value;
            uxListBox_MappedColumns.Items.Add(mapped);
            uxListBox_cSupportColumns.Items.Remove(uxListBox_cSupportColumns.SelectedItem);
            uxListBox_RdbColumns.Items.Remove(uxListBox_RdbColumns.SelectedItem);
            EnableSynchronizationFields();
        }

        /// <summary>
        /// Maps a source column to a custom field. Only the field leaves its list; the source
        /// column stays, so one column can feed several custom fields.
        /// </summary>
        protected void uxButton_CustomFieldMoveRight_Click(object sender, EventArgs e)
        {
            if (uxListBox_CustomFieldColumns.SelectedIndex == -1 || uxListBox_CustomFieldRdbColumns.SelectedIndex == -1)
            {
                return;
            }
            string rdbValue = uxListBox_CustomFieldRdbColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedItem.Text;
            string customValue = uxListBox_CustomFieldRdbColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedValue;
            ListItem item = new ListItem(rdbValue, customValue);
            item.Attributes["title"] = rdbValue;

            uxListBox_CustomFieldMappedColumns.Items.Add(item);
            uxListBox_CustomFieldColumns.Items.Remove(uxListBox_CustomFieldColumns.SelectedItem);
        }

        /// <summary>
        /// Undoes a fixed-field mapping by splitting the value at " -&gt; " and adding the column
        /// and the field back at the ends of their lists; the field's text is rebuilt from its
        /// value through ConfigurationItemIntegrationFields. The refresh afterwards disables and
        /// unchecks that field's sync box.
        /// </summary>
        protected void uxButton_MoveLeft_Click(object sender, EventArgs e)
        {
            if (uxListBox_MappedColumns.SelectedIndex == -1)
            {
                return;
            }
            string[] values = uxListBox_MappedColumns.SelectedValue.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

            ListItem rdb = new ListItem(values[0], values[0]);
            rdb.Attributes["title"] = values[0];
            ListItem custom = new ListItem(((ConfigurationItemIntegrationFields)int.Parse(values[1])).ToString(), values[1]);
            uxListBox_cSupportColumns.Items.Add(custom);
            uxListBox_RdbColumns.Items.Add(rdb);
            uxListBox_MappedColumns.Items.Remove(uxListBox_MappedColumns.SelectedItem);
            EnableSynchronizationFields();
        }

        /// <summary>
        /// Undoes a custom field mapping: the text's second part gives the field label, with any
        /// "TypeName: " prefix, and the value's second part gives its ID or "ID,collectionID". The
        /// source column was never removed, so only the field returns.
        /// </summary>
        protected void uxButton_CustomFieldMoveLeft_Click(object sender, EventArgs e)
        {
            if (uxListBox_CustomFieldMappedColumns.SelectedIndex == -1)
            {
                return;
            }
            string[] values = uxListBox_CustomFieldMappedColumns.SelectedItem.Text.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
            string[] Cvalues = uxListBox_CustomFieldMappedColumns.SelectedValue.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
            ListItem custom = new ListItem(values[1], Cvalues[1]);
            custom.Attributes["title"] = values[1];
            uxListBox_CustomFieldColumns.Items.Add(custom);
            uxListBox_CustomFieldMappedColumns.Items.Remove(uxListBox_CustomFieldMappedColumns.SelectedItem);
        }

        /// <summary>
        /// Shows the display name for the owner id held in the hidden field of the chosen type,
        /// loaded with a span that fetches only the name, and reveals the clear link. The hidden
        /// field must hold an integer for int.Parse.
        /// </summary>
        protected void uxButton_OwnerChange_Click(object sender, EventArgs e)
        {
            if (uxRadioButtonList_OwnerMapType.SelectedValue == EntityTypes.Customer.ToString())
            {
                var customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.DisplayName.Load = true;
                Customer customer = new Customer(int.Parse(uxHiddenField_CustomerOwnerId.Value), customerLoadSpan);
                uxLabel_DefaultCustomerOwner.Text = customer.DisplayName;
            }
            else
            {
                var repLoadSpan = new SupportRepresentativeLoadSpan(false);
                repLoadSpan.DisplayName.Load = true;
                SupportRepresentative rep = new SupportRepresentative(int.Parse(uxHiddenField_RepOwnerId.Value), repLoadSpan);
                uxLabel_DefaultRepOwner.Text = rep.DisplayName;
            }

            uxLinkButton_ClearOwner.Style[HtmlTextWriterStyle.Display] = "inline";
        }


        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            this.SaveDefinition();
        }

        /// <summary>
        /// Stores CurrentDefinition, already filled from the form by LoadDataFromUI in Page_Load.
        /// Failed validation and duplicate names keep the user on the page with an alert; other
        /// exceptions propagate.
        /// </summary>
        private void SaveDefinition()
        {
            if (!this.FormIsValid())
            {
                return;
            }

            try
            {
                ConfigurationItemIntegrationDefinitionService.Save(this.CurrentDefinition);

                if (this.CurrentDefinition.Password != string.Empty)
                {
                    this.uxTextBoxPassword.Visible = false;
                    this.uxHyperLinkIntegrationPassword.Visible = true;
                    this.uxHyperLinkIntegrationPassword.NavigateUrl = String.Format("javascript:cSupport.openChangePassword('../../../../Common', 'cmdbIntegrationPassword', 0,{0});", CurrentDefinition.Identifier.ToString());
                }

                // Response.Redirect ends the request by throwing ThreadAbortException, which the
                // catch below does not intercept.
                Response.Redirect("~/Desktop/TabbedPages/Configuration/CMDB/Integration.aspx?menuid=cmdbIntegration");
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "validation", "alert('Duplicate entry exists. Choose a different name.');", true);
            }

        }

        /// <summary>
        /// An empty display value falls back to the element's display from markup or CSS; "none"
        /// hides it while leaving it in the page for scripts.
        /// </summary>
        private void ToggleElementDisplay(HtmlControl control, bool show)
        {
            if (show)
            {
                control.Style[HtmlTextWriterStyle.Display] = string.Empty;
            }
            else
            {
                control.Style[HtmlTextWriterStyle.Display] = "none";
            }
        }

        private void ToggleElementDisplay(WebControl control, bool show)
        {
            if (show)
            {
                control.Style[HtmlTextWriterStyle.Display] = string.Empty;
            }
            else
            {
                control.Style[HtmlTextWriterStyle.Display] = "none";
            }
        }

        /// <summary>
        /// Resets both owner ids to "0" so the next LoadDataFromUI stores an empty owner reference,
        /// and shows "Unassigned" for both owner types.
        /// </summary>
        protected void uxLinkButton_ClearOwner_Click(object sender, EventArgs e)
        {
            uxHiddenField_CustomerOwnerId.Value = "0";
            uxHiddenField_RepOwnerId.Value = "0";
            uxLinkButton_ClearOwner.Style[HtmlTextWriterStyle.Display] = "none";
            uxLabel_DefaultCustomerOwner.Text = "Unassigned";
            uxLabel_DefaultRepOwner.Text = "Unassigned";
            this.EnableSynchronizationFields();
        }

        protected void uxButton_CancelDefinition_Click(object sender, EventArgs e)
        {
            // Leaves without saving; LoadDataFromUI has changed only the in-memory definition.
            Response.Redirect("~/Desktop/TabbedPages/Configuration/CMDB/Integration.aspx?menuid=cmdbIntegration");
        }

        /// <summary>
        /// Determines whether the form is valid. If false, JavaScript is injected to display
        /// an alert message of missing fields. Otherwise, true is returned.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is form valid]; otherwise, <c>false</c>.
        /// </returns>
        private bool FormIsValid()
        {
            // Collects every missing item into one alert rather than stopping at the first.
            string fieldsEmpty = "";
            if (uxTextBoxDefinitionName.Text.Trim() == "")
            {
                fieldsEmpty += "Integration Definition Name.\\n";
            }
            if (uxTextBoxConnectionString.Text.Trim() == "")
            {
                fieldsEmpty += "Connection String.\\n";
            }

            // Value "1" is the credential option, which needs a user name and, only while the box
            // is shown, a password; a hidden box means the stored password is reused.
            if (this.uxRadioButtonListWindowsAuthentication.SelectedValue == "1")
            {
                if (uxTextBoxUserName.Text.Trim() == string.Empty)
                {
                    fieldsEmpty += "User Name.\\n";
                }

                if (this.uxTextBoxPassword.Visible == true && this.uxTextBoxPassword.Text.Trim() == string.Empty)
                {
                    fieldsEmpty += "Password.\\n";
                }
            }



            if (uxTextBoxSqlQuery.Text.Trim() == "")
            {
                fieldsEmpty += "SQL query.\\n";
            }
            if (uxDropDownList_RdbName.SelectedValue.Equals("-1"))
            {
                fieldsEmpty += "Name Column from Source Database.\\n";
            }
            // A default type is always required; with type mapping on it is the fallback when
            // mapping fails and the type column is required too. Status follows the same rule
            // below.
            if (uxToggleButtonMapType.On)
            {
                if (uxDropDownList_RdbType.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Type Column from Source Database.\\n";
                }
                if (uxDropDownList_DefaultType.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Default Type if Mapping Fails.\\n";
                }
            }
            else if (uxDropDownList_DefaultType.SelectedValue.Equals("-1"))
            {
                fieldsEmpty += "Default Type.\\n";
            }
            if (uxToggleButtonMapStatus.On)
            {
                if (uxDropDownList_RdbStatus.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Status Column from Source Database.\\n";
                }
                if (uxDropDownList_DefaultStatus.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Default Status if Mapping Fails.\\n";
                }
            }
            else if (uxDropDownList_DefaultStatus.SelectedValue.Equals("-1"))
            {
                fieldsEmpty += "Default Status.\\n";
            }
            if (uxToggleButtonMapOwner.On)
            {
                if (uxDropDownList_RdbFirstName.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Owner First Name Column from Source Database.\\n";
                }
                if (uxDropDownList_RdbLastName.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Owner Last Name Column from Source Database.\\n";
                }
                if (uxDropDownList_RdbEmail.SelectedValue.Equals("-1"))
                {
                    fieldsEmpty += "Owner Email Column from Source Database.\\n";
                }
            }
            // CheckBoxList.SelectedIndex is -1 when no box is checked, so at least one
            // synchronization field must be chosen.
            if (this.uxCheckBoxList_Synchronization.SelectedIndex == -1)
            {
                fieldsEmpty += "Select at least one synchronization field.\\n";
            }
            if (fieldsEmpty.Length > 0)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                        "validation", "alert('Complete the following fields:\\n\\n" + fieldsEmpty + "');",
                        true);
                return false;
            }
            return true;
        }

        protected void uxRadioButtonListWindowsAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Calls hideCredentials with true for Windows authentication and false otherwise;
            // bool.ToString gives "True" or "False", lower-cased into a JavaScript literal.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "pageLoad1", string.Format("hideCredentials({0});", (this.uxRadioButtonListWindowsAuthentication.SelectedValue == "0").ToString().ToLower()), true);
        }

        #region Action Buttons

        protected void uxButton_RunSync_Click(object sender, EventArgs e)
        {
            // Sets OverrideSchedule on the form-filled definition before saving, so the flag is
            // stored by the same save as the other settings.
            CurrentDefinition.OverrideSchedule = true;
            this.SaveDefinition();
        }

        #endregion

    }
}
