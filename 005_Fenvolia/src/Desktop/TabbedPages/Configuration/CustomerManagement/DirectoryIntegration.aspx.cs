/*
 * Configures how customers are synchronized from outside directories. The page edits global NAB,
 * CRM and RDB sync settings and keeps lists of Active Directory and LDAP sync definitions. Global
 * settings are read from SysConfig on the first request, written back through ConfigProxyService
 * by SaveOtherTabs, and reloaded with SysConfig.Refresh. Each AD or LDAP definition is edited in a
 * details panel that takes the place of the grid until it is saved or cancelled; hidden fields
 * keep track of which panel is showing. Column mappings are held as "source -> destination" list
 * items. For RDB they are stored as comma-joined hidden-field strings, and for LDAP as
 * "source,destination;" pairs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Facade.AgentServices.DirectoryServices;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Data.Access;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public partial class DirectoryIntegration : LicensedPageBase 
    {
        /// <summary>
        /// The three flags are per-request copies of the NAB, CRM and RDB "enabled" choices.
        /// Page_Load sets them from SysConfig on the first request and from the Yes radio buttons
        /// on postbacks. Retrieve, SaveOtherTabs, GetRdbColumData and the startup scripts all read
        /// them, so Page_Load has to run before those methods.
        /// </summary>
        private bool NABenabled = false;
        private bool CRMenabled = false;
        private bool RDBenabled = false;

        /// <summary>
        /// Backing store for CurrentAdDefinitions, filled the first time the property is read. A
        /// new page instance is created for each request, so each request loads the collection
        /// again.
        /// </summary>
        public ActiveDirectoryDefinitionCollection _currentAdDefinitions;
        public LdapDefinitionCollection _currentLdapDefinitions;

        #region Properties

        /// <summary>
        /// Loads every AD definition, but only with the fields the grid shows (label, EUD flag,
        /// search root, active, group sync). The result is cached in _currentAdDefinitions so
        /// repeated data-source selects in one request do not query again.
        /// </summary>
        public ActiveDirectoryDefinitionCollection CurrentAdDefinitions
        {
            get
            {
                if (_currentAdDefinitions == null)
                {
                    ActiveDirectoryDefinitionLoadSpan ls = new ActiveDirectoryDefinitionLoadSpan();
                    ls.Label.Load = true;
                    ls.EudEnabled.Load = true;
                    ls.SearchRoot.Load = true;
                    ls.Active.Load = true;
                    ls.SynchronizeGroups.Load = true;

                    _currentAdDefinitions = ActiveDirectoryDefinitionCollectionService.Get(ls);
                }

                return _currentAdDefinitions;
            }
        }

        /// <summary>
        /// Same lazy load as CurrentAdDefinitions, but for LDAP definitions, with the SSL flag and
        /// server in place of group sync.
        /// </summary>
        public LdapDefinitionCollection CurrentLdapDefinitions
        {
            get
            {
                if (_currentLdapDefinitions == null)
                {
                    LdapDefinitionLoadSpan ls = new LdapDefinitionLoadSpan();
                    ls.Label.Load = true;
                    ls.EudEnabled.Load = true;
                    ls.SearchRoot.Load = true;
                    ls.Active.Load = true;
                    ls.UseSsl.Load = true;
                    ls.Server.Load = true;

                    _currentLdapDefinitions = LdapDefinitionCollectionService.Get(ls);
                }

                return _currentLdapDefinitions;
            }
        }

        #endregion

        # region EventHandlers

        /// <summary>
        /// Runs on every request. It attaches client-side checks, works out the three enabled
        /// flags, rebinds the sync-order view and queues scripts that put the client radio state in
        /// line with the flags.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) 
        {
            // The client handler returns false to cancel the postback when the named client
            // function returns false. IsValidDatasource gates the RDB column refresh, and
            // SaveColumnLists gates the three save buttons.
            uxLinkButton_RDBRefreshColumns.Attributes.Add("onclick", "if(!IsValidDatasource()) return false;");

            btnSave.Attributes.Add("onclick", "if(!SaveColumnLists()) return false;");

            uxButton_SaveDefinition.Attributes.Add("onclick", "if(!SaveColumnLists()) return false;");

            uxButton_LdapSaveDefinition.Attributes.Add("onclick", "if(!SaveColumnLists()) return false;");

            // On the first request the flags come from stored configuration and Retrieve fills the
            // form. On postbacks the form already holds the user's choices.
            if (! IsPostBack)
            {
                NABenabled = SysConfig.Directory.Syncronization.NABSyncEnabled;
                CRMenabled = SysConfig.Directory.Syncronization.CRMSyncEnabled;
                RDBenabled = SysConfig.Directory.Syncronization.RDBSyncEnabled;

                // For asset-management-only licenses, the EUD access rows and the grid columns at
                // indexes 3 (AD) and 4 (LDAP) are hidden. Those indexes depend on the column order
                // in the markup.
                if (SysConfig.License.IsAssetManagementOnly)
                {
                    this.uxTableRow_AdEudAccess.Visible = this.uxTableRow_LdapEudAccess.Visible = this.uxTableRow_RdbEudAccess.Visible = false;
                    uxGridView_AdDefinitions.Columns[3].Visible = false;
                    uxGridView_LdapDefinitions.Columns[4].Visible = false;
                }
                Retrieve();
            }
            else
            {
                // for the ajax postback, we have to set the button state manually
                if (rblNabEnableYes.Checked) 
                {
                    // The flags start out false, so only a checked Yes button turns one on. A
                    // checked No leaves it false.
                    NABenabled = true;
                }
                if (rblCRMenableYes.Checked) 
                {
                    CRMenabled = true;
                }
                if (rblRdbEnableYes.Checked) 
                {
                    RDBenabled = true;
                }
            }           

            // The sync order is fetched and bound on every request, postbacks included, and the
            // proxy is disposed straight after.
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                viwSyncOrder.DataSource = proxy.GetSyncOrder();
                viwSyncOrder.DataBind();            
            }

            // Each flag is written into the script as a literal true or false. The three distinct
            // keys let all three calls be registered in one request.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "enableNABJS", "doRadioClicked('NAB', " + ((NABenabled) ? "true" : "false") + ");", true);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "enableCRMJS", "doRadioClicked('CRM', " + ((CRMenabled) ? "true" : "false") + ");", true);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "enableRDBJS", "doRadioClicked('RDB', " + ((RDBenabled) ? "true" : "false") + ");", true);
        }

        /// <summary>
        /// Runs the RDB query typed into the form through CustomerProxyService and lists the
        /// result's column names as available source columns. All four RDB column lists are emptied
        /// first, so any mapping not yet saved is lost.
        /// </summary>
        protected void btnRefreshColumns_ServerClick(object sender, EventArgs e)
        {
            DataSet ds = null;
            using (CustomerProxyService proxy = new CustomerProxyService())
            {
                try
                {
                    ds = proxy.GetRdbColumns(txtRdbConnectionString.Text.Trim(), txtRdbSqlQuery.Text.Trim());
                    lstSqlColumns.Items.Clear();
                    lstMappedColumns.Items.Clear();
                    lstSqlColumns_CustomTab.Items.Clear();
                    lstRDBCustomFieldMappedColumns.Items.Clear();
                    // Resets the destination list to the fixed set of customer columns and reloads
                    // custom fields, so everything starts out unmapped.
                    PopulatecSupportColumns();
                    //populate the listbox for CUSTOM_FIELDS
                    PopulateCustomField(lstRBDCustomFields);

                    // Only the first table's schema is used. Each column name becomes both the
                    // text and the value, and is added to both the standard and custom-field
                    // source lists.
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        lstSqlColumns.Items.Add(new ListItem(ds.Tables[0].Columns[i].ColumnName, ds.Tables[0].Columns[i].ColumnName));
                        lstSqlColumns_CustomTab.Items.Add(new ListItem(ds.Tables[0].Columns[i].ColumnName, ds.Tables[0].Columns[i].ColumnName));
                    }
                    // Index 4 selects the same tab in the strip and the multipage, so the user
                    // stays on the RDB tab after the postback.
                    uxRadTabStrip.SelectedIndex = 4;
                    uxRadMultiPage.SelectedIndex = 4;

                }
                catch (RdbException rdbException)
                {
                    // The RdbException message is JavaScript-encoded before it goes into the
                    // alert, so quotes in it cannot end the string literal. Other exception types
                    // are not caught here and pass up to the caller.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "refreshColumnsJS", "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(rdbException.Message) + "');", true);
                    uxRadTabStrip.SelectedIndex = 4;
                    uxRadMultiPage.SelectedIndex = 4;
                }
                finally
                {
                    // Runs whether or not the query failed. ds is still null if GetRdbColumns
                    // threw, hence the check.
                    if (ds != null) ds.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Saves only the global NAB, CRM and RDB settings. AD and LDAP definitions have their own
        /// save buttons.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveOtherTabs();
            ScriptManager.RegisterStartupScript(this, this.GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.');", true);
        }

        #region ActiveDirectory fields and event handlers

        /// <summary>
        /// Index 0 of the Active list means active, matching ConstructAdDefinition. The agent
        /// threshold can be edited only while the definition is active.
        /// </summary>
        protected void uxRadioButtonList_Active_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool agentThresholdEnabled = (uxRadioButtonList_Active.SelectedIndex == 0);
            uxLabel_Threshold.Enabled = agentThresholdEnabled;
            uxDropDownList_Threshold.Enabled = agentThresholdEnabled;
        }

        /// <summary>
        /// Marks the AD main save button as hidden before switching to the details panel, then
        /// fills the panel from a new, unsaved definition so the previous values are cleared.
        /// </summary>
        protected void uxLinkButton_Create_Click(object sender, EventArgs e)
        {
            uxHiddenField_HideMainSaveAD.Value = "true";

            HandleADFieldVisibility(false);

            //clear fields
            InitADDetailsFields(new ActiveDirectoryDefinition());
        }

        /// <summary>
        /// Deletes every AD definition checked in the grid. The customers synchronized from a
        /// definition are detached first, so none is left pointing at a deleted source.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            foreach (string selectedKey in uxGridView_AdDefinitions.RowSelector.SelectedValues)
            {
                // For each such customer, the sync key is cleared and an empty definition is put
                // in its place before it is saved. Customers are loaded with a CustomerLoadSpan
                // built with false.
                foreach (Customer customer in CustomerCollectionService.GetCustomersByAdSource(new ActiveDirectoryDefinition(int.Parse(selectedKey)), new CustomerLoadSpan(false)))
                {
                    customer.SynchronizationKey = string.Empty;
                    customer.ADSyncSource = new ActiveDirectoryDefinition();
                    CustomerService.Save(customer);
                }

                // The definition is deleted only after all of its customers have been saved. If a
                // customer save throws, the definition stays.
                ActiveDirectoryDefinitionService.Delete(new ActiveDirectoryDefinition(int.Parse(selectedKey)));
            }

            // Clears the selection before rebinding, so keys of deleted rows do not stay selected.
            uxGridView_AdDefinitions.RowSelector.ClearSelectedRows(uxGridView_AdDefinitions);
            uxGridView_AdDefinitions.DataBind();
        }
        /// <summary>
        /// Opens an existing AD definition for editing. The command argument is the definition
        /// identifier, and the load span asks for every field the details panel shows, the password
        /// included.
        /// </summary>
        protected void uxLinkButton_LabelItemTemplate_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            uxHiddenField_HideMainSaveAD.Value = "true";

            HandleADFieldVisibility(false);

            ActiveDirectoryDefinitionLoadSpan adDefinitionLoadSpan = new ActiveDirectoryDefinitionLoadSpan();
            adDefinitionLoadSpan.EudEnabled.Load = true;
            adDefinitionLoadSpan.Label.Load = true;
            adDefinitionLoadSpan.SearchFilter.Load = true;
            adDefinitionLoadSpan.SearchRoot.Load = true;
            adDefinitionLoadSpan.User.Load = true;
            adDefinitionLoadSpan.Active.Load = true;
            adDefinitionLoadSpan.AgentThreshold.Load = true;
            adDefinitionLoadSpan.Password.Load = true;
            adDefinitionLoadSpan.SynchronizeGroups.Load = true;

            // int.Parse throws if the command argument is not an integer.
            ActiveDirectoryDefinition adDefinition = ActiveDirectoryDefinitionService.Get(int.Parse(e.CommandArgument.ToString()), adDefinitionLoadSpan);
            InitADDetailsFields(adDefinition);
        }
        /// <summary>
        /// Saves the global settings first and then the AD definition. The global settings are
        /// therefore stored even when the definition fails validation and the handler returns early
        /// with the details panel still open.
        /// </summary>
        protected void uxButton_SaveDefinition_Click(object sender, EventArgs e)
        {
            SaveOtherTabs();
            ActiveDirectoryDefinition adDef = ConstructAdDefinition();

            if (!SaveValidADDefinition(adDef)) 
            {
                return;
            }

            // SaveValidADDefinition has already reset the panel on success. This repeats that
            // reset before the grid is rebound.
            uxHiddenField_HideMainSaveAD.Value = "false";

            HandleADFieldVisibility(true);

            uxGridView_AdDefinitions.DataBind();
            ScriptManager.RegisterStartupScript(this, this.GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.');", true);
        }

        /// <summary>
        /// Saves the definition with OverrideSchedule set and returns to the grid. Unlike the save
        /// button, it does not save the global settings.
        /// </summary>
        protected void uxButton_RunScan_Click(object sender, EventArgs e)
        {
            ActiveDirectoryDefinition adDef = ConstructAdDefinition();
            // Set on the object before saving, so the stored definition carries the override flag.
            adDef.OverrideSchedule = true;

            if (!SaveValidADDefinition(adDef))
            {
                return;
            }

            uxHiddenField_HideMainSaveAD.Value = "false";

            HandleADFieldVisibility(true);

            uxGridView_AdDefinitions.DataBind();
        }

        /// <summary>
        /// Throws away the details panel input without saving and shows the grid again.
        /// </summary>
        protected void uxButton_CancelDefinition_Click(object sender, EventArgs e)
        {
            uxHiddenField_HideMainSaveAD.Value = "false";
            HandleADFieldVisibility(true);
        }

        /// <summary>
        /// Copies stored configuration into the form on the first request. Each Yes/No pair has
        /// exactly one button checked, chosen by the matching flag.
        /// </summary>
        private void Retrieve()
        {
            if (NABenabled)
            {
                rblNabEnableYes.Checked = true;
            }
            else
            {
                rblNabEnableNo.Checked = true;
            }

            if (CRMenabled)
            {
                rblCRMenableYes.Checked = true;
            }
            else
            {
                rblCRMenableNo.Checked = true;
            }

            if (RDBenabled)
            {
                rblRdbEnableYes.Checked = true;
            }
            else
            {
                rblRdbEnableNo.Checked = true;
            }

            // RDB EUD access is read from SysConfig directly, not through a page field.
            if (SysConfig.Directory.Syncronization.RDBEudAccessEnabled)
            {
                uxRadioButton_OtherRDBEudAccessEnabledYes.Checked = true;
            }
            else
            {
                uxRadioButton_OtherRDBEudAccessEnabledNo.Checked = true;
            }

            tbNabSearchRoot.Text = SysConfig.Directory.Syncronization.NABSearchRoot;
            tbNabUsername.Text = SysConfig.Directory.Syncronization.NABUsername;

            txtCRMServer.Text = SysConfig.Directory.Syncronization.CRMServerAddress;
            txtCRMDatabase.Text = SysConfig.Directory.Syncronization.CRMDatabaseName;
            txtCRMSQLUsername.Text = SysConfig.Directory.Syncronization.CRMSqlUserName;

            txtRdbConnectionString.Text = SysConfig.Directory.Syncronization.RDBConnectionString;
            txtRdbSqlQuery.Text = SysConfig.Directory.Syncronization.RDBQuery;
            // Builds the RDB column lists from the saved column data once the text boxes are
            // filled.
            InitializeRdbColumList();
        }

        /// <summary>
        /// Fills the RDB destination list with the fixed 23 customer column names, each with the
        /// same text and value. Unlike the LDAP list, it has PASSWORD and ADDRESS1 to ADDRESS3.
        /// </summary>
        private void PopulatecSupportColumns()
        {
            lstcSupportColumns.Items.Clear();
            lstcSupportColumns.Items.Add(new ListItem("LNAME", "LNAME"));
            lstcSupportColumns.Items.Add(new ListItem("FNAME", "FNAME"));
            lstcSupportColumns.Items.Add(new ListItem("PHONE", "PHONE"));
            lstcSupportColumns.Items.Add(new ListItem("FAX", "FAX"));
            lstcSupportColumns.Items.Add(new ListItem("CELLULAR", "CELLULAR"));
            lstcSupportColumns.Items.Add(new ListItem("LOCATION", "LOCATION"));
            lstcSupportColumns.Items.Add(new ListItem("EMAIL", "EMAIL"));
            lstcSupportColumns.Items.Add(new ListItem("DEPT", "DEPT"));
            lstcSupportColumns.Items.Add(new ListItem("LOGIN", "LOGIN"));
            lstcSupportColumns.Items.Add(new ListItem("PASSWORD", "PASSWORD"));
            lstcSupportColumns.Items.Add(new ListItem("ADDRESS1", "ADDRESS1"));
            lstcSupportColumns.Items.Add(new ListItem("ADDRESS2", "ADDRESS2"));
            lstcSupportColumns.Items.Add(new ListItem("ADDRESS3", "ADDRESS3"));
            lstcSupportColumns.Items.Add(new ListItem("CITY", "CITY"));
            lstcSupportColumns.Items.Add(new ListItem("STATE", "STATE"));
            lstcSupportColumns.Items.Add(new ListItem("ZIP", "ZIP"));
            lstcSupportColumns.Items.Add(new ListItem("COUNTRY", "COUNTRY"));
            lstcSupportColumns.Items.Add(new ListItem("TITLE", "TITLE"));
            lstcSupportColumns.Items.Add(new ListItem("MANAGER", "MANAGER"));
            lstcSupportColumns.Items.Add(new ListItem("COMPANY", "COMPANY"));
            lstcSupportColumns.Items.Add(new ListItem("GROUP", "GROUP"));
            lstcSupportColumns.Items.Add(new ListItem("CUSTOMER_NUMBER", "CUSTOMER_NUMBER"));
            lstcSupportColumns.Items.Add(new ListItem("SYNC_KEY", "SYNC_KEY"));
        }

        /// <summary>
        /// The order matters. InitializeRdbDestinationColumns fills lstRBDCustomFields, and
        /// InitializeRdbMappedColumns then looks up custom-field mappings in that list and removes
        /// the mapped ones.
        /// </summary>
        private void InitializeRdbColumList()
        {
            InitializeRdbSourceColumns();
            InitializeRdbDestinationColumns();
            InitializeRdbMappedColumns();
        }

        /// <summary>
        /// Loads the saved unmapped source column names into both source lists, the standard one
        /// and the custom-field one.
        /// </summary>
        private void InitializeRdbSourceColumns()
        {
            ArrayList SourceCols = null;
            RdbColumn Col = null;

            SourceCols = SysConfig.Directory.Syncronization.RDBColumData.ColumnList.UnMappedColumns.SourceColumns;
            // When no source columns are stored, both lists keep whatever items they already had.
            if (SourceCols != null)
            {
                lstSqlColumns.Items.Clear();
                lstSqlColumns_CustomTab.Items.Clear();

                for (int i = 0; i < SourceCols.Count; i++)
                {
                    Col = ((RdbColumn)SourceCols[i]);
                    lstSqlColumns.Items.Add(new ListItem(Col.Name, Col.Name));
                    lstSqlColumns_CustomTab.Items.Add(new ListItem(Col.Name, Col.Name));
                }
            }
        }

        /// <summary>
        /// Loads the saved unmapped destination columns into lstcSupportColumns when there are any.
        /// The custom-field list is reloaded in every case, so it always matches the current set of
        /// customer custom fields.
        /// </summary>
        private void InitializeRdbDestinationColumns()
        {
            ArrayList DestCols = null;
            RdbColumn Col = null;

            DestCols = SysConfig.Directory.Syncronization.RDBColumData.ColumnList.UnMappedColumns.DestinationColumns;
            if (DestCols != null)
            {
                lstcSupportColumns.Items.Clear();

                for (int i = 0; i < DestCols.Count; i++)
                {
                    Col = ((RdbColumn)DestCols[i]);
                    lstcSupportColumns.Items.Add(new ListItem(Col.Name, Col.Name));
                }
            }

           
            //populate the listbox for CUSTOM_FIELDS
            PopulateCustomField(lstRBDCustomFields);
        }

        /// <summary>
        /// Sorts the saved mappings into the two mapped lists. A numeric destination is taken as a
        /// custom field ID, and any other destination as a standard column name.
        /// </summary>
        private void InitializeRdbMappedColumns()
        {
            ArrayList MappedCols = null;
            RdbMappedColumn Col = null;

            MappedCols = SysConfig.Directory.Syncronization.RDBColumData.ColumnList.MappedColumns.MappedCols;
            if (MappedCols != null)
            {
                lstMappedColumns.Items.Clear();

                string text = null;
                string value = null;

                lstRDBCustomFieldMappedColumns.Items.Clear();

                for (int i = 0; i < MappedCols.Count; i++)
                {
                    Col = ((RdbMappedColumn)MappedCols[i]);
                    int i_value;
                    // Example: "Dept2" mapped to "17", where custom field 17 is labelled "Region".
                    // The item gets the text "Dept2 -> Region" and the value "Dept2 -> 17", and
                    // "Region" is removed from the available custom fields.
                    if (int.TryParse(Col.DestinationColumn, out i_value))
                    {
                        ListItem cField = lstRBDCustomFields.Items.FindByValue(Col.DestinationColumn);
                        value = Col.SourceColumn + " -> " + Col.DestinationColumn;
                        // If no current custom field has that ID, the mapping is not shown at all.
                        if (cField != null)
                        {               
                            text = Col.SourceColumn + " -> " + cField.Text;    
                            ListItem newCol = new ListItem(text, value);
                            lstRDBCustomFieldMappedColumns.Items.Add(newCol);
                            lstRBDCustomFields.Items.Remove(cField);  
                        }
                    }
                    else
                    {
                        // Standard mappings use the same string for text and value, for example
                        // "EmpMail -> EMAIL".
                        lstMappedColumns.Items.Add(new ListItem(Col.SourceColumn + " -> " + Col.DestinationColumn, Col.SourceColumn + " -> " + Col.DestinationColumn));
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the RDB column data from three hidden fields of comma-joined names. If RDB sync
        /// is off, an empty RdbColumData is returned and none of the posted lists are read.
        /// </summary>
        private RdbColumData GetRdbColumData()
        {
            RdbColumData ColData = new RdbColumData();
            // Reads the page flag, so on a postback this follows the Yes radio button and not the
            // stored setting.
            if (RDBenabled)
            {
                char[] splitter = { ',' };

                RdbUnMappedColumns UnMappedCols = new RdbUnMappedColumns();
                RdbColumn Col = null;
                string[] cols = null;
                // The length check skips empty fields. Without it, Split would return one empty
                // string and add a column with an empty name.
                if (txtSqlColumnList.Value.Length > 0)
                {
                    cols = txtSqlColumnList.Value.Split(splitter);
                    for (int i = 0; i < cols.Length; ++i)
                    {
                        Col = new RdbColumn();
                        Col.Name = cols.GetValue(i).ToString();
                        UnMappedCols.SourceColumns.Add(Col);
                    }
                }

                RdbColumn dCol = null;
                string[] dCols = null;

                if (txtcSupportColumnList.Value.Length > 0)
                {
                    dCols = txtcSupportColumnList.Value.Split(splitter);
                    for (int i = 0; i < dCols.Length; ++i)
                    {
                        dCol = new RdbColumn();
                        dCol.Name = dCols.GetValue(i).ToString();
                        UnMappedCols.DestinationColumns.Add(dCol);
                    }
                }

                ColData.ColumnList.UnMappedColumns = UnMappedCols;

                #region Mapped columns
                RdbMappedColumn mCol = null;
                string[] mCols = null;

                int spaceArrow = 0;
                int length = 0;

                // Each entry must contain " -> ". The text before it becomes the source and the
                // text after it the destination.
                if (txtMappedColumnList.Value.Length > 0)
                {
                    mCols = txtMappedColumnList.Value.Split(splitter);
                    for (int i = 0; i < mCols.Length; ++i)
                    {
                        mCol = new RdbMappedColumn();

                        // Example: "FirstName -> FNAME" has a length of 18 and the arrow at index
                        // 9. The source is Substring(0, 9), "FirstName", and the destination is
                        // Substring(13, 5), "FNAME". The 4 skips the space, dash, greater-than
                        // sign and space.
                        spaceArrow = mCols.GetValue(i).ToString().IndexOf(" -> ");
                        length = mCols.GetValue(i).ToString().Length;

                        mCol.SourceColumn = mCols.GetValue(i).ToString().Substring(0, spaceArrow);
                        mCol.DestinationColumn = mCols.GetValue(i).ToString().Substring(spaceArrow + 4, length - (spaceArrow + 4));

                        ColData.ColumnList.MappedColumns.MappedCols.Add(mCol);
                    }
                }
                #endregion
            }
            return ColData;
        }

        /// <summary>
        /// Collects the global sync settings from the form, saves them through the config proxy,
        /// reloads SysConfig and rebuilds the RDB lists. It is called by the main save and by both
        /// definition save buttons.
        /// </summary>
        private void SaveOtherTabs()
        {
            DirectorySyncConfigData DirData = new DirectorySyncConfigData();

            // The enabled flags are those worked out in Page_Load for this request.
            DirData.NabEnabled = NABenabled;
            DirData.CrmEnabled = CRMenabled;
            DirData.RdbEnabled = RDBenabled;

            // A text box is copied only when it is non-empty, so an empty box leaves that DirData
            // property unset. The length is tested before trimming, so a box holding only spaces
            // is stored as an empty string.
            if (tbNabSearchRoot.Text.Length > 0)
            {
                DirData.NabSearchRoot = tbNabSearchRoot.Text.Trim();
            }

            if (tbNabUsername.Text.Length > 0)
            {
                DirData.NabUsername = tbNabUsername.Text.Trim();
            }

            if (txtCRMServer.Text.Length > 0)
            {
                DirData.CrmServer = txtCRMServer.Text.Trim();
            }

            if (txtCRMDatabase.Text.Length > 0)
            {
                DirData.CrmDatabase = txtCRMDatabase.Text.Trim();
            }

            if (txtCRMSQLUsername.Text.Length > 0)
            {
                DirData.CrmSqlUsername = txtCRMSQLUsername.Text.Trim();
            }

            if (txtRdbConnectionString.Text.Length > 0)
            {
                DirData.RdbConnectionString = txtRdbConnectionString.Text.Trim();
            }

            if (txtRdbSqlQuery.Text.Length > 0)
            {
                DirData.RdbQuery = txtRdbSqlQuery.Text.Trim();
            }


            // Returns empty column data when RDB is disabled.
            DirData.RdbColumData = GetRdbColumData();

            // Only the Yes button is read, so the value is false unless Yes is checked.
            DirData.RdbEnableEUDAccess = uxRadioButton_OtherRDBEudAccessEnabledYes.Checked;

            // The proxy is disposed straight after the save call.
            using (ConfigProxyService proxy = new ConfigProxyService())
            {
                proxy.SaveDirectorySyncConfigSettings(DirData);
            }
            // Reloads configuration so that the InitializeRdbColumList call below, and later reads
            // of SysConfig in this request, see the new values.
            SysConfig.Refresh();

            // Rebuilds the RDB list boxes from the stored data, putting the posted lists back in
            // the order in which they were stored.
            InitializeRdbColumList();
        }

        /// <summary>
        /// Builds the AD definition to save from the details panel. The stored definition is loaded
        /// when the hidden identifier names one, so a save updates it.
        /// </summary>
        private ActiveDirectoryDefinition ConstructAdDefinition()
        {
            ActiveDirectoryDefinition adDef = null;

            try
            {
                // The empty load span means no stored fields are requested. Every field this page
                // edits is set from the form below.
                adDef = ActiveDirectoryDefinitionService.Get(int.Parse(uxHiddenField_Identifier.Value), new ActiveDirectoryDefinitionLoadSpan());
            }
            catch
            {
                // Any failure, whether the identifier does not parse or the service cannot get
                // that definition, falls back to a new definition, so the save inserts a record.
                adDef = new ActiveDirectoryDefinition();
            }

            adDef.Label = uxTextBox_AdLabel.Text.Trim();
            adDef.EudEnabled = rblADNewCustomerEudAccessEnabledYes.Checked;
            adDef.SearchFilter = tbSearchFilter.Text.Trim();
            adDef.SearchRoot = tbSearchRoot.Text.Trim();
            adDef.User = tbUsername.Text.Trim();
            adDef.Active = (uxRadioButtonList_Active.SelectedIndex == 0);
            // The threshold drop-down values must be integers, or int.Parse throws.
            adDef.AgentThreshold = int.Parse(uxDropDownList_Threshold.SelectedValue);
            adDef.SynchronizeGroups = (uxRadioButtonList_SyncGroups.SelectedIndex == 0);
            // The password text box is visible only when the definition had no stored password
            // (see InitADDetailsFields). Otherwise this method leaves Password unassigned and it
            // is changed through the separate password link. The trimmed text is stored as Base64
            // of its UTF-8 bytes; "abc", for example, becomes "YWJj".
            if (uxTextBox_Password.Visible)
                adDef.Password = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(uxTextBox_Password.Text.Trim()));

            return adDef;
        }

        /// <summary>
        /// Checks that the name and search root are present, then saves. It returns false, leaving
        /// the details panel open, after showing an alert for a missing field or a duplicate name.
        /// On success it switches back to the grid view.
        /// </summary>
        private bool SaveValidADDefinition(ActiveDirectoryDefinition adDef)
        {
            if (adDef.Label.Trim().Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "nameRequired", "alert('A name is required.');", true);
                return false;
            }

            if (adDef.SearchRoot.Trim().Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "searchRootRequired", "alert('A search root is required.');", true);
                return false;
            }

            // Only DuplicateEntryException is handled here. Any other exception from Save reaches
            // the calling handler.
            try
            {
                ActiveDirectoryDefinitionService.Save(adDef);
            }
            catch (DuplicateEntryException exception)
            {
                // The duplicate label is read from the exception's parameters and
                // JavaScript-encoded before it is put into the alert text.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "duplicateEntryJS", "alert('An Active Directory Sync Definition with the name \"" + System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(exception.Parameters.Get("Label"))) + "\" already exists.')", true);
                return false;
            }

            // The hidden field must be reset before HandleADFieldVisibility, because that method
            // reads it to decide whether to show the main save button.
            uxHiddenField_HideMainSaveAD.Value = "false";

            HandleADFieldVisibility(true);
           
            return true;
        }

        /// <summary>
        /// Queues a client call that hides or shows the main save button, depending on the hidden
        /// field of the given tab. The hide call names the tab ("tab1" for AD, "tab2" for LDAP).
        /// Both tabs register under the same two script keys, and ScriptManager registers a given
        /// type and key only once per request.
        /// </summary>
        private void HandleMainSaveButtonVisibility(string callerTab)
        {
            switch (callerTab)
            {
                case "Active Directory":
                    if (uxHiddenField_HideMainSaveAD.Value == "true")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Hide_Main_Save_Button", "Hide_Main_Save_Button('tab1')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Show_Main_Save_Button", "Show_Main_Save_Button()", true);
                    }
                    break;

                case "LDAP":
                    if (uxHiddenField_HideMainSaveLDAP.Value == "true")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Hide_Main_Save_Button", "Hide_Main_Save_Button('tab2')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Show_Main_Save_Button", "Show_Main_Save_Button()", true);
                    }
                    break;
                    
                default:
                    break;
            }
        }       

        /// <summary>
        /// Toggles between the grid rows (true) and the details rows (false). Callers set
        /// uxHiddenField_HideMainSaveAD first, because the save-button script is chosen from its
        /// current value.
        /// </summary>
        private void HandleADFieldVisibility(bool showDefinitions)
        {
            uxtr_AdDefinitions1.Visible = uxtr_AdDefinitions2.Visible = showDefinitions;
            HandleMainSaveButtonVisibility("Active Directory");
            uxTr_AdDetails.Visible = !showDefinitions;
            uxTr_DetailsButtons.Visible = !showDefinitions;
        }

        /// <summary>
        /// Copies a definition into the AD details panel. The identifier goes into a hidden field
        /// so ConstructAdDefinition can load the same record on save.
        /// </summary>
        private void InitADDetailsFields(ActiveDirectoryDefinition adDefinition)
        {
            tbSearchFilter.Text = adDefinition.SearchFilter;
            tbSearchRoot.Text = adDefinition.SearchRoot;
            tbUsername.Text = adDefinition.User;

            InitUIComponent(uxRadioButtonList_Active, adDefinition.Active);
            InitUIComponent(uxRadioButtonList_SyncGroups, adDefinition.SynchronizeGroups);
            InitDropDownList(uxDropDownList_Threshold, adDefinition.AgentThreshold.ToString());
            // Runs after the Active list is set, so the threshold controls are enabled only for an
            // active definition.
            uxLabel_Threshold.Enabled = uxDropDownList_Threshold.Enabled = (uxRadioButtonList_Active.SelectedIndex == 0);
            uxTextBox_AdLabel.Text = adDefinition.Label;
            // A new definition writes its own identifier here. ConstructAdDefinition falls back to
            // a new definition whenever that value cannot be parsed or loaded.
            uxHiddenField_Identifier.Value = adDefinition.Identifier.ToString();
            rblADNewCustomerEudAccessEnabledYes.Checked = adDefinition.EudEnabled;
            rblADNewCustomerEudAccessEnabledNo.Checked = !adDefinition.EudEnabled;
            // With no stored password, the text box is shown so one can be typed. With one, only a
            // link is shown that opens the change-password dialog for this definition's
            // identifier, so the stored value is never put into the form.
            if (string.IsNullOrEmpty(adDefinition.Password))
            {
                uxTextBox_Password.Visible = true;
                hlADSyncPassword.Visible = false;
            }
            else
            {
                uxTextBox_Password.Visible = false;
                hlADSyncPassword.Visible = true;
                hlADSyncPassword.NavigateUrl = string.Format("javascript:cSupport.openChangePassword('../../../../Common', 'ADSyncPassword', 0,{0});", adDefinition.Identifier.ToString());
            }
            // adds can not be run... only saved.
            uxDiv_Scan.Visible = !adDefinition.IsNew;
        }

        /// <summary>
        /// Hands the cached AD collection to the object data source under the parameter name
        /// "adDefinitions", the same name as the first parameter of Select.
        /// </summary>
        protected void uxObjectDataSource_AdDefinitions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("adDefinitions", this.CurrentAdDefinitions);
        }

        /// <summary>
        /// Sorts the given collection in place when a sort expression is supplied and returns that
        /// same instance. A null or empty expression leaves the order as it was.
        /// </summary>
        public static ActiveDirectoryDefinitionCollection Select(ActiveDirectoryDefinitionCollection adDefinitions, string sortExpression)
        {
            if (sortExpression != null && sortExpression != string.Empty) adDefinitions.Sort(sortExpression);

            return adDefinitions;
        }

        #endregion

        #region LDAP fields and event handlers

        /// <summary>
        /// Index 0 means active, as in ConstructLdapDefinition. The threshold can be edited only
        /// while the definition is active.
        /// </summary>
        protected void uxRadioButtonList_LdapActive_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool agentThresholdEnabled = (uxRadioButtonList_LdapActive.SelectedIndex == 0);
            uxLabel_LdapThreshold.Enabled = agentThresholdEnabled;
            uxDropDownList_LdapThreshold.Enabled = agentThresholdEnabled;
        }      

        /// <summary>
        /// Same flow as the AD create button, using the LDAP hidden field and panel, with a new
        /// definition to clear the fields.
        /// </summary>
        protected void uxLinkButton_LdapCreate_Click(object sender, EventArgs e)
        {
            uxHiddenField_HideMainSaveLDAP.Value = "true";

            HandleLdapFieldVisibility(false);

            //clear fields
            InitLdapDetailsFields(new LdapDefinition());
        }

        /// <summary>
        /// Same two steps as the AD delete: customers tied to each checked LDAP definition lose
        /// their sync key and source and are saved, and then the definition is deleted.
        /// </summary>
        protected void uxLinkButton_LdapDelete_Click(object sender, EventArgs e)
        {
            foreach (string selectedKey in uxGridView_LdapDefinitions.RowSelector.SelectedValues)
            {
                foreach (Customer customer in CustomerCollectionService.GetCustomersByLdapSource(new LdapDefinition(int.Parse(selectedKey)), new CustomerLoadSpan(false)))
                {
                    customer.SynchronizationKey = string.Empty;
                    customer.LdapSyncSource = new LdapDefinition();
                    CustomerService.Save(customer);
                }

                LdapDefinitionService.Delete(new LdapDefinition(int.Parse(selectedKey)));
            }

            uxGridView_LdapDefinitions.RowSelector.ClearSelectedRows(uxGridView_LdapDefinitions);
            uxGridView_LdapDefinitions.DataBind();
        }

        /// <summary>
        /// Opens an LDAP definition for editing. Besides the AD-style fields, the load span also
        /// asks for the server, the SSL flag and the mapped columns, which InitLdapDetailsFields
        /// needs to rebuild the mapping lists.
        /// </summary>
        protected void uxLinkButton_LdapLabelItemTemplate_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            uxHiddenField_HideMainSaveLDAP.Value = "true";

            HandleLdapFieldVisibility(false);

            LdapDefinitionLoadSpan ldapLoadSpan = new LdapDefinitionLoadSpan();
            ldapLoadSpan.EudEnabled.Load = true;
            ldapLoadSpan.Label.Load = true;
            ldapLoadSpan.SearchFilter.Load = true;
            ldapLoadSpan.SearchRoot.Load = true;
            ldapLoadSpan.User.Load = true;
            ldapLoadSpan.Active.Load = true;
            ldapLoadSpan.AgentThreshold.Load = true;
            ldapLoadSpan.Password.Load = true;
            ldapLoadSpan.MappedColumns.Load = true;
            ldapLoadSpan.UseSsl.Load = true;
            ldapLoadSpan.Server.Load = true;

            LdapDefinition ldapDefinition = LdapDefinitionService.Get(int.Parse(e.CommandArgument.ToString()), ldapLoadSpan);
            InitLdapDetailsFields(ldapDefinition);
        }

        /// <summary>
        /// Like the AD save: global settings are saved first, so they are stored even if LDAP
        /// validation fails.
        /// </summary>
        protected void uxButton_LdapSaveDefinition_Click(object sender, EventArgs e)
        {
            SaveOtherTabs();
            LdapDefinition ldapDef = ConstructLdapDefinition();

            if (!SaveValidLdapDefinition(ldapDef)) 
            {
                return;
            }

            uxHiddenField_HideMainSaveLDAP.Value = "false";

            HandleLdapFieldVisibility(true);

            uxGridView_LdapDefinitions.DataBind();
            ScriptManager.RegisterStartupScript(this, this.GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.');", true);

        }

        /// <summary>
        /// Saves with OverrideSchedule set and returns to the grid. It does not save the global
        /// settings. The hidden field is reset inside SaveValidLdapDefinition.
        /// </summary>
        protected void uxButton_LdapRunScan_Click(object sender, EventArgs e)
        {
            LdapDefinition ldapDef = ConstructLdapDefinition();
            ldapDef.OverrideSchedule = true;

            if (!SaveValidLdapDefinition(ldapDef)) 
            {
                return;
            }

            HandleLdapFieldVisibility(true);

            uxGridView_LdapDefinitions.DataBind();
        }

        /// <summary>
        /// Throws away the edits and shows the LDAP grid again.
        /// </summary>
        protected void uxButton_LdapCancelDefinition_Click(object sender, EventArgs e)
        {
            uxHiddenField_HideMainSaveLDAP.Value = "false";
            HandleLdapFieldVisibility(true);
        }

        /// <summary>
        /// Builds the LDAP definition to save from the details panel. The stored definition is
        /// loaded with its password, so an existing password is kept when the password text box is
        /// hidden.
        /// </summary>
        private LdapDefinition ConstructLdapDefinition()
        {
            LdapDefinition ldapDef;

            try
            {
                LdapDefinitionLoadSpan ldapLoadSpan = new LdapDefinitionLoadSpan();
                // Only Password is requested. Every other field is overwritten from the form
                // below.
                ldapLoadSpan.Password.Load = true;

                ldapDef = LdapDefinitionService.Get(int.Parse(uxHiddenField_LdapIdentifier.Value), ldapLoadSpan);
            }
            catch
            {
                ldapDef = new LdapDefinition();
            }

            ldapDef.Label = uxTextBox_LdapLabel.Text.Trim();
            ldapDef.EudEnabled = rblLdapNewCustomerEudAccessEnabledYes.Checked;
            ldapDef.SearchFilter = tbLdapSearchFilter.Text.Trim();
            ldapDef.SearchRoot = tbLdapSearchRoot.Text.Trim();
            ldapDef.Server = tbLdapServer.Text.Trim();
            ldapDef.User = tbLdapUsername.Text.Trim();
            ldapDef.Active = (uxRadioButtonList_LdapActive.SelectedIndex == 0);
            ldapDef.UseSsl = (uxRadioButtonList_UseSsl.SelectedIndex == 0);
            ldapDef.AgentThreshold = int.Parse(uxDropDownList_LdapThreshold.SelectedValue);
            if (uxTextBox_LdapPassword.Visible)
                ldapDef.Password = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(uxTextBox_LdapPassword.Text.Trim()));
            // The mapping string is built from the two mapped list boxes, as they were posted
            // back.
            ldapDef.MappedColumns = GetMappedColumns();

            return ldapDef;
        }

        /// <summary>
        /// Requires a name, a search root and a server, and checks that LNAME, FNAME, EMAIL and
        /// SYNC_KEY have all been mapped. It then saves, reporting a duplicate name through an
        /// alert. It returns false whenever it stops early.
        /// </summary>
        private bool SaveValidLdapDefinition(LdapDefinition ldapDefinition)
        {
            if (ldapDefinition.Label.Trim().Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "nameRequired", "alert('A name is required.');", true);
                return false;
            }

            if (ldapDefinition.SearchRoot.Trim().Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "searchRootRequired", "alert('A search root is required.');", true);
                return false;
            }

            if (ldapDefinition.Server.Trim().Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "serverRequired", "alert('A server is required.');", true);
                return false;
	        }

            // A mapped column is removed from uxListBox_cSupportColumns, so a required name still
            // being in the available list means it has not been mapped.
            ListItem lname = uxListBox_cSupportColumns.Items.FindByValue("LNAME");
            ListItem fname = uxListBox_cSupportColumns.Items.FindByValue("FNAME");
            ListItem email = uxListBox_cSupportColumns.Items.FindByValue("EMAIL");
            ListItem syncKey = uxListBox_cSupportColumns.Items.FindByValue("SYNC_KEY");

            // Finding any one of the four is enough to reject the save.
            if (lname != null || fname != null || email != null || syncKey != null)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "searchRootRequired", "alert('The fields FNAME, LNAME, EMAIL, and SYNC_KEY have to be mapped.');", true);
                return false;
            }

            try
            {
                LdapDefinitionService.Save(ldapDefinition);
            }
            catch (DuplicateEntryException exception)
            {
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "duplicateEntryJS", "alert('An LDAP Sync Definition with the name \"" + System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(exception.Parameters.Get("Label"))) + "\" already exists.')", true);
                return false;
            }

            uxHiddenField_HideMainSaveLDAP.Value = "false";

            HandleLdapFieldVisibility(true);
            
            return true;
        }

        /// <summary>
        /// Toggles between the LDAP grid and details rows in the same way as
        /// HandleADFieldVisibility. uxHiddenField_HideMainSaveLDAP must be set first.
        /// </summary>
        private void HandleLdapFieldVisibility(bool showDefinitions)
        {
            uxtr_LdapDefinitions1.Visible = uxtr_LdapDefinitions2.Visible = showDefinitions;
            HandleMainSaveButtonVisibility("LDAP");
            uxTr_LdapDetails.Visible = !showDefinitions;            
            uxTr_LdapDetailsButtons.Visible = !showDefinitions;
        }

        /// <summary>
        /// Resets the LDAP details panel for a definition. All mapping lists are cleared, scalar
        /// fields are copied in, and the available and mapped columns are rebuilt from the stored
        /// mapping string.
        /// </summary>
        private void InitLdapDetailsFields(LdapDefinition ldapDefinition)
        {
            // Clearing first keeps attributes and mappings from a previously opened definition out
            // of this one.
            uxListBox_LdapColumns.Items.Clear();
            uxListBox_CustomFieldLdapColumns.Items.Clear();
            uxListBox_MappedColumns.Items.Clear();
            uxListBox_CustomFieldMappedColumns.Items.Clear();

            tbLdapSearchFilter.Text = ldapDefinition.SearchFilter;
            tbLdapSearchRoot.Text = ldapDefinition.SearchRoot;
            tbLdapUsername.Text = ldapDefinition.User;
            tbLdapServer.Text = ldapDefinition.Server;

            InitUIComponent(uxRadioButtonList_LdapActive, ldapDefinition.Active);
            InitUIComponent(uxRadioButtonList_UseSsl, ldapDefinition.UseSsl);
            InitDropDownList(uxDropDownList_LdapThreshold, ldapDefinition.AgentThreshold.ToString());
            uxLabel_LdapThreshold.Enabled = uxDropDownList_LdapThreshold.Enabled = (uxRadioButtonList_LdapActive.SelectedIndex == 0);
            uxTextBox_LdapLabel.Text = ldapDefinition.Label;
            uxHiddenField_LdapIdentifier.Value = ldapDefinition.Identifier.ToString();
            rblLdapNewCustomerEudAccessEnabledYes.Checked = ldapDefinition.EudEnabled;
            rblLdapNewCustomerEudAccessEnabledNo.Checked = !ldapDefinition.EudEnabled;
            if (string.IsNullOrEmpty(ldapDefinition.Password))
            {
                uxTextBox_LdapPassword.Visible = true;
                hlLdapSyncPassword.Visible = false;
            }
            else
            {
                uxTextBox_LdapPassword.Visible = false;
                hlLdapSyncPassword.Visible = true;
                hlLdapSyncPassword.NavigateUrl = string.Format("javascript:cSupport.openChangePassword('../../../../Common', 'LdapSyncPassword', 0,{0});", ldapDefinition.Identifier.ToString());
            }
            // adds can not be run... only saved.
            uxDiv_LdapScan.Visible = !ldapDefinition.IsNew;

            // Populate the customer columns.
            PopulateCustomerColumns();

            //populate the listbox for CUSTOM_FIELDS
            PopulateCustomField(uxListBox_CustomFieldColumns);

            // ldap attributes.
            if (!ldapDefinition.IsNew)
            {
                // This call comes after the customer columns and custom fields have been filled,
                // because it removes the mapped entries from those lists. A new definition has no
                // server to query, so it is skipped.
                PopulateLdapAttributes(ldapDefinition);
            }
        }

        /// <summary>
        /// Connects to the LDAP server with the definition's settings to find attribute names,
        /// lists them as sources, and then restores the saved mappings. The mapped destinations are
        /// taken out of the available lists.
        /// </summary>
        private void PopulateLdapAttributes(LdapDefinition ldapDefinition)
        {
            ForeignDirectory foreignDirectory = new ForeignDirectory(ForeignDirectoryTypes.Ldap);
            foreignDirectory.Filter = ldapDefinition.SearchFilter;
            foreignDirectory.LdapServer = ldapDefinition.Server;
            foreignDirectory.LdapSearchRoot = ldapDefinition.SearchRoot;
            foreignDirectory.Username = ldapDefinition.User;
            // Uses the decrypted password, not the stored Password field, to bind to the server.
            foreignDirectory.Password = ldapDefinition.DecryptedPassword;
            foreignDirectory.UseSsl = ldapDefinition.UseSsl;

            SortedDictionary<string, string> ldapAttributes = new SortedDictionary<string, string>();

            try
            {
                // The attributes come back in a SortedDictionary, so they are listed in key order.
                ldapAttributes = foreignDirectory.DiscoverAttributes();
            }
            catch (Exception e)
            {
                // Every failure is published. The message is shown only for an exception whose
                // type name is "LdapException"; any other type gets a generic credentials message.
                // In both cases no attributes or mappings are loaded.
                Fenvolia.Exceptions.ExceptionManager.Publish(e);
                // if this is ldapexception... display the error... else display an invalid username/password
                if (e.GetType().Name == "LdapException")
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "populateLdapAttributesExceptionJS", "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(e.Message) + "');", true);
                else
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "populateLdapAttributesExceptionJS", "alert('Unable to process the request.  Possible cause: Invalid credentials.');", true);
                return;
            }

            // A successful connection that finds nothing also stops before mappings are restored,
            // so the mapped lists stay empty.
            if (ldapAttributes.Count == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "populateLdapAttributesEmptyJS", "alert('The connection was successful but no results were returned. Verify the search filter and try again.');", true);
                return;
            }

            // Each attribute name is offered to both the standard and the custom-field mapping
            // lists.
            foreach (KeyValuePair<string, string> pair in ldapAttributes)
            {
                uxListBox_LdapColumns.Items.Add(new ListItem(pair.Key, pair.Key));
                uxListBox_CustomFieldLdapColumns.Items.Add(new ListItem(pair.Key, pair.Key));
            }

            string[] splitter = { ";" };
            string[] splitter2 = { "," };
            // Mappings are stored as "source,destination" pairs joined by ";", the format produced
            // by GetMappedColumns. Example: "mail,EMAIL;dept,17".
            string[] mapping = ldapDefinition.MappedColumns.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
            foreach (string current in mapping)
            {
                string[] mappings = current.Split(splitter2, StringSplitOptions.None);
                int i = 0;
                // A numeric destination is a custom field ID. For "dept,17" with field 17 labelled
                // "Region", the mapped item shows "dept -> Region", keeps "dept -> 17" as its
                // value, and field 17 is removed from the available list. An ID that no longer
                // exists is dropped.
                if (int.TryParse(mappings[1], out i))
                {
                    ListItem cField = uxListBox_CustomFieldColumns.Items.FindByValue(mappings[1]);     
                    string value = mappings[0] + " -> " + mappings[1];

                    if (cField != null)
                    {
                        string text = mappings[0] + " -> " + cField.Text;
                        ListItem newItem = new ListItem(text, value);
                        uxListBox_CustomFieldMappedColumns.Items.Add(newItem);
                        uxListBox_CustomFieldColumns.Items.Remove(cField);
                    }
                }
                else
                {
                    string text = mappings[0] + " -> " + mappings[1];
                    ListItem textItem = new ListItem(text, text);
                    ListItem ldapItem = new ListItem(mappings[1], mappings[1]);

                    uxListBox_MappedColumns.Items.Add(textItem);
                    // ListItem equality compares Text and Value, so this newly built item removes
                    // the matching entry, for example EMAIL, from the available customer columns.
                    uxListBox_cSupportColumns.Items.Remove(ldapItem);
                }
            }
        }

        /// <summary>
        /// Fills the LDAP destination list with the fixed 20 customer column names. Unlike the RDB
        /// list, it has a single ADDRESS and no PASSWORD. SaveValidLdapDefinition expects LNAME,
        /// FNAME, EMAIL and SYNC_KEY to be among them.
        /// </summary>
        private void PopulateCustomerColumns()
        {
            uxListBox_cSupportColumns.Items.Clear();
            uxListBox_cSupportColumns.Items.Add(new ListItem("LNAME", "LNAME"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("FNAME", "FNAME"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("PHONE", "PHONE"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("FAX", "FAX"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("CELLULAR", "CELLULAR"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("LOCATION", "LOCATION"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("EMAIL", "EMAIL"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("DEPT", "DEPT"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("LOGIN", "LOGIN"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("ADDRESS", "ADDRESS"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("CITY", "CITY"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("STATE", "STATE"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("ZIP", "ZIP"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("COUNTRY", "COUNTRY"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("TITLE", "TITLE"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("MANAGER", "MANAGER"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("COMPANY", "COMPANY"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("CUSTOMER_NUMBER", "CUSTOMER_NUMBER"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("GROUP", "GROUP"));
            uxListBox_cSupportColumns.Items.Add(new ListItem("SYNC_KEY", "SYNC_KEY"));
        }

        /// <summary>
        /// Replaces the items of the given list box with the customer custom fields, using the
        /// LABEL as the text and the ID as the value. Numeric destinations in the mapping code are
        /// matched against that ID.
        /// </summary>
        private void PopulateCustomField(System.Web.UI.WebControls.ListBox list)
        {
            list.Items.Clear();  

            DataSet results = null;
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                results = proxy.GetCustomFieldsInCollection(CustomCollectionType.CUSTOMERS);
            }
            // If the helper reports no rows, the list is left empty after the Clear.
            if (DataAccessHelper.DataSetContainsRows(results))
            {
                foreach (DataRow drr in results.Tables[0].Rows)
                {
                    list.Items.Add(new ListItem(drr["LABEL"].ToString(), drr["ID"].ToString()));
                }
            }
        }

        

        /// <summary>
        /// Turns both mapped lists back into the stored format by splitting each item value on "
        /// -&gt; ". Example: items "mail -&gt; EMAIL" and "dept -&gt; 17" give
        /// "mail,EMAIL;dept,17". Custom-field items hold the ID in their value, not the label.
        /// </summary>
        private string GetMappedColumns()
        {
            System.Text.StringBuilder mappedColumns = new System.Text.StringBuilder();
            //loop through mapped columns
            foreach (ListItem column in uxListBox_MappedColumns.Items)
            {
                string[] columnPieces = column.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

                mappedColumns.AppendFormat("{0},{1};", columnPieces[0], columnPieces[1]);
            }

            foreach (ListItem newColumn in uxListBox_CustomFieldMappedColumns.Items)
            {
                string[] columnPieces = newColumn.Value.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);
 
                mappedColumns.AppendFormat("{0},{1};", columnPieces[0], columnPieces[1]);
            }
            // Each pair ends with ";", so the last one is trimmed. With no mappings the result is
            // an empty string.
            return mappedColumns.ToString().TrimEnd(new char[] { ';' });
        }

        /// <summary>
        /// Queries the server again using the values currently in the form, without saving them.
        /// All mappings on screen are discarded, and every customer column and custom field becomes
        /// available again.
        /// </summary>
        protected void uxLinkButton_RefreshFields_Click(object sender, EventArgs e)
        {
            uxListBox_LdapColumns.Items.Clear();
            uxListBox_CustomFieldLdapColumns.Items.Clear();
            uxListBox_MappedColumns.Items.Clear();
            uxListBox_CustomFieldMappedColumns.Items.Clear();

            // Constructing an un-saved ldapDef to use methods like PopulateLdapAttributes() before saving.
            LdapDefinition ldapDef = ConstructLdapDefinition();
            // An empty mapping string makes PopulateLdapAttributes list only the attributes and
            // restore no mappings, so the following calls can fill the destination lists
            // completely.
            ldapDef.MappedColumns = string.Empty;

            PopulateLdapAttributes(ldapDef);
            PopulateCustomerColumns();

            PopulateCustomField(uxListBox_CustomFieldColumns);
        }

        /// <summary>
        /// Writes the current Text into the rendered value attribute, so the password box still
        /// shows what was typed after a partial postback such as a field move.
        /// </summary>
        protected void uxTextBox_LdapPassword_PreRender(object sender, EventArgs e)
        {
            uxTextBox_LdapPassword.Attributes["value"] = uxTextBox_LdapPassword.Text;
        }

        /// <summary>
        /// Maps the selected LDAP attribute to the selected custom field. Both lists need a
        /// selection or nothing happens. Example: attribute "dept" and field "Region" with ID 17
        /// give the text "dept -&gt; Region" and the value "dept -&gt; 17". The attribute stays
        /// available, so it can feed more than one field.
        /// </summary>
        protected void uxButton_CustomFieldMoveRight_Click(object sender, EventArgs e)
        {        
            if (uxListBox_CustomFieldColumns.SelectedIndex == -1 || uxListBox_CustomFieldLdapColumns.SelectedIndex == -1) return;

            string mappingText = uxListBox_CustomFieldLdapColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedItem.Text;
            string mappingValue = uxListBox_CustomFieldLdapColumns.SelectedValue + " -> " + uxListBox_CustomFieldColumns.SelectedValue;

            ListItem newItem = new ListItem(mappingText, mappingValue);
            // The title attribute lets the full mapping text show as a tooltip when the list box
            // cuts it short.
            newItem.Attributes["title"] = mappingText;
       
            uxListBox_CustomFieldMappedColumns.Items.Add(newItem);
            uxListBox_CustomFieldColumns.Items.Remove(uxListBox_CustomFieldColumns.SelectedItem);
        }
        
        /// <summary>
        /// Unmaps a custom field and puts it back in the available list. The label comes from the
        /// item text and the ID from the item value. For "dept -&gt; Region" with value "dept -&gt;
        /// 17", the restored item is Region with value 17.
        /// </summary>
        protected void uxButton_CustomFieldMoveLeft_Click(object sender, EventArgs e)
        {
            if (uxListBox_CustomFieldMappedColumns.SelectedIndex == -1) return;

            string[] splitter = { " -> " };
            string[] str_separated = uxListBox_CustomFieldMappedColumns.SelectedItem.Text.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
            string[] tokens2 = uxListBox_CustomFieldMappedColumns.SelectedValue.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            ListItem mappedItem1 = new ListItem(str_separated[1], tokens2[1]);
            mappedItem1.Attributes["title"] = str_separated[1];

            uxListBox_CustomFieldColumns.Items.Add(mappedItem1);
            uxListBox_CustomFieldMappedColumns.Items.Remove(uxListBox_CustomFieldMappedColumns.SelectedItem);
        }

        /// <summary>
        /// Maps the selected LDAP attribute to the selected customer column, using one string for
        /// both text and value, for example "mail -&gt; EMAIL". The column is removed from the
        /// available list, which is what SaveValidLdapDefinition checks.
        /// </summary>
        protected void uxButton_MoveRight_Click(object sender, EventArgs e)
        {
            if (uxListBox_cSupportColumns.SelectedIndex == -1 || uxListBox_LdapColumns.SelectedIndex == -1) return;

            string mappedText = uxListBox_LdapColumns.SelectedValue + " -> " + uxListBox_cSupportColumns.SelectedValue;
            ListItem mappedItem = new ListItem(mappedText, mappedText);
            mappedItem.Attributes["title"] = mappedText;

            uxListBox_MappedColumns.Items.Add(mappedItem);
            uxListBox_cSupportColumns.Items.Remove(uxListBox_cSupportColumns.SelectedItem);
        }

        /// <summary>
        /// Unmaps the selected item and adds its destination column back to the available list. Add
        /// appends, so the column goes to the end of the list, not back to its first position.
        /// </summary>
        protected void uxButton_MoveLeft_Click(object sender, EventArgs e)
        {
            if (uxListBox_MappedColumns.SelectedIndex == -1) return;

            string[] splitter = { " -> " };
            string[] str_separated = uxListBox_MappedColumns.SelectedValue.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            ListItem mappedItem1 = new ListItem(str_separated[1], str_separated[1]);
           
            uxListBox_cSupportColumns.Items.Add(mappedItem1);
            uxListBox_MappedColumns.Items.Remove(uxListBox_MappedColumns.SelectedItem);
        }

        /// <summary>
        /// Gives the object data source the cached LDAP collection under "ldapDefinitions", the
        /// name of LdapSelect's first parameter.
        /// </summary>
        protected void uxObjectDataSource_LdapDefinitions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("ldapDefinitions", this.CurrentLdapDefinitions);
        }

        /// <summary>
        /// Sorts in place and returns the same instance, in the same way as Select for AD
        /// definitions.
        /// </summary>
        public static LdapDefinitionCollection LdapSelect(LdapDefinitionCollection ldapDefinitions, string sortExpression)
        {
            if (sortExpression != null && sortExpression != string.Empty) ldapDefinitions.Sort(sortExpression);

            return ldapDefinitions;
        }

        #endregion

        # endregion

        #region Private Methods
        /// <summary>
        /// Selects the item whose value matches, after clearing any earlier selection. When no item
        /// matches, none is marked selected.
        /// </summary>
        private void InitDropDownList(DropDownList control, string value)
        {
            control.ClearSelection();
            ListItem selectedItem = control.Items.FindByValue(value);
            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }
        } 
       
        #endregion
    }
}
