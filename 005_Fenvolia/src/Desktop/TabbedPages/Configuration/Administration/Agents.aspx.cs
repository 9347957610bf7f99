using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Telerik.Web.UI;
using SysConfig = Fenvolia.cSupport.Data.Proxy.Config.SysConfig;
using AgentServices = Fenvolia.cSupport.AgentServices;
using FacadeAgentServices = Fenvolia.cSupport.Facade.AgentServices;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Administration
{
/// <summary>
/// Page class for the agent settings, derived from LicensedPageBase. ASP.NET creates a new instance
/// for each request, so instance fields such as _errorMessages start empty on every postback, while
/// ViewState and Session carry state between requests.
/// </summary>
public class Agents : LicensedPageBase
{
    #region Constants
    /// <summary>
    /// Format of the log entry that LogMessage writes. {0} is Environment.NewLine, {1} the agent
    /// name, {2} the running user's full name and {3} the result message. For agent "Survey" the
    /// entry reads "Survey Agent Executed Manually by: &lt;name&gt;", then a blank line, then
    /// "Message: Surveys have been sent.".
    /// </summary>
    private const string AGENT_RUN_MESSAGE = "{1} Agent Executed Manually by: {2}{0}{0}Message: {3}";
    /// <summary>
    /// ViewState key under which SessionKey keeps this page's GUID. The GUID, not this constant, is
    /// the Session key, so two open copies of the page keep separate SessionItems bags.
    /// </summary>
    private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
    #endregion

    #region Fields
    /// <summary>
    /// Collects the failure text raised by agent error events during one request, and stays null
    /// until the first error handler creates it. Run handlers check it for content after the agent
    /// returns. Handlers that run several passes reset it to null between passes so that each
    /// report covers only one pass.
    /// </summary>
    private StringBuilder _errorMessages;
    /// <summary>
    /// Per-request cache of the ListDictionary stored in Session under SessionKey; the SessionItems
    /// property fills it when it is first read.
    /// </summary>
    private ListDictionary _sessionItems;
    /// <summary>
    /// Per-request cache of the asset-type-to-template map; the AssetTypeCITemplateMappings
    /// property loads it from configuration or Session on first use.
    /// </summary>
    private Dictionary<AssetType, ConfigurationItem> _assetTypeCITemplateMappings;
    #endregion

    #region Controls
    protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxDialog_AssetTypeMapping;
    protected UpdatePanel uxUpdatePanel_AssetTypeMapping;
    protected HtmlGenericControl uxDiv_GridViewWrapper;
    protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_AssetTypeCITemplateMapping;
    /// <summary>
    /// Holds, as text, the identifier of the asset type whose template is being chosen;
    /// uxConfigurationItemSelect_AssetTypeMappingSelection_ItemSelected compares it with each key's
    /// Identifier.ToString().
    /// </summary>
    protected HiddenField uxHiddenField_CurrentAssetType;
    protected Button uxButton_CloseAssetTypeMappingDialog;
    /// <summary>
    /// Data source of the mapping grid. Its Selecting event passes the session-backed map to the
    /// static select method near the end of the class.
    /// </summary>
    protected ObjectDataSource uxObjectDataSource_AssetTypeCITemplateMapping;
    protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxDialog_ConfigurationItemTemplateSelect;
    protected UpdatePanel uxUpdatePanel_ConfigurationItemTemplateSelect;
    /// <summary>
    /// Template picker of the asset-type mapping dialog; Page_Load limits it to Asset templates on
    /// the first request.
    /// </summary>
    protected ConfigurationItemSelect uxConfigurationItemSelect_AssetTypeMappingSelection;
    protected Button uxButton_CancelConfigurationItemTemplateSelection;
    protected RadTabStrip uxRadTabStrip;
    protected UpdateProgress UpdateProgress2;
    protected UpdatePanel uxUpdatePanel_Multipage;
    protected RadToolTip uxRadToolTip_DefaultAssetTemplateMoreInfo;
    protected RadToolTip uxRadToolTip_CICustomerGroupSyncMoreInfo;
    protected RadToolTip uxRadToolTip_CIRepGroupSyncMoreInfo;
    protected RadMultiPage uxRadMultiPage;
    protected RadPageView PageViewGlobal;
    protected Panel uxPanel_NotificationAgent;
    protected Label Label2;
    protected DropDownList uxDropDownList_NotifyInterval;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunNotificationAgent;
    protected Panel Panel4;
    protected Label uxLabel_AlertAgentInterval;
    protected DropDownList uxDropDownList_AlertAgentInterval;
    protected DropDownList uxDropDownList_AlertAgentStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunAlertAgent;
    protected Panel Panel6;
    protected Label uxLabel_DBMaintenance;
    protected DropDownList uxDropDownList_DBMaintenance;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunDBMaintenanceAgent;
    protected Panel uxPanel_SurveyAgent;
    protected Label uxLabel_SurveyAgentInterval;
    protected DropDownList uxDropDownList_SurveyAgentInterval;
    protected DropDownList uxDropDownList_SurveyAgentStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunSurveyAgent;
    protected RadPageView PageViewIncidentChange;
    protected Panel Panel2;
    protected Label Label1;
    protected DropDownList uxDropDownList_SLAInterval;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunSLAAgent;
    protected Panel Panel1;
    protected Label uxLabel_Scheduling;
    protected DropDownList uxDropDownList_Scheduling;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunTicketSchedulingAgent;
    protected Panel uxPanel_ChangeScheduleAgent;
    protected Label Label4;
    protected DropDownList uxDropDownList_ChangeScheduling;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunChangeSchedulingAgent;
    protected Panel Panel3;
    protected Label uxLabel_EmailProcessingInterval;
    protected DropDownList uxDropDownList_EmailProcessingInterval;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton FenvoliaButton_RunEmailProcessingAgent;
    protected Panel uxPanel_FollowupReminderAgent;
    protected Label Label8;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_FollowupReminderEnabled;
    protected Label uxLabel_FollowupReminder;
    protected DropDownList uxDropDownList_FollowupReminder;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunFollowUpAgent;
    protected Panel uxPanel_ApprovalReminderAgent;
    protected Label uxLavel_ApprovalReminderAgentEnable;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_ApprovalReminderAgentEanbled;
    protected HtmlGenericControl uxDiv_ApprovalReminderAgentInterval;
    protected Label Label10;
    protected DropDownList uxDropDownList_ApprovalReminderAgentInterval;
    protected DropDownList uxDropDownList_ApprovalReminderAgentStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_ApprovalReminderAgentRunNow;
    protected Panel uxPanel_ServiceContractAgent;
    protected Label uxLabel_ServiceContractAgentInterval;
    protected DropDownList uxDropDownList_ServiceContractAgentInterval;
    protected DropDownList uxDropDownList_ServiceContractAgentStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunServiceContractAgent;
    protected RadPageView PageViewAsset;
    protected Label uxLabel_AssetRemindersEnabled;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_AssetRemidersAgent;
    protected Label uxLabel_AssetReminders;
    protected DropDownList uxDropDownList_AssetReminders;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunAssetReminderAgent;
    protected Panel uxPanel_AssetItemInventoryAgent;
    protected Label uxLabel_AssetItemInventoryEnabled;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_AssetItemInventoryAgent;
    protected Label uxLabel_AssetItemInventory;
    protected DropDownList uxDropDownList_AssetItemInventory;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunAssetItemInventoryAgent;
    protected Label uxLabel_AssetInvetoryScanAgentEnabled;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_AssetInventoryScanAgent;
    protected Label Label3;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_AssetAutoCreateAgent;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunAssetInventoryScanAgent;
    protected Label uxLabelPopulateSerialNumber;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_PopulateSerialNumber;
    protected Label uxLabelAutoAssetCreateTemplate;
    protected HtmlGenericControl uxDiv_DefaultAssetTemplateMoreInfo;
    protected System.Web.UI.WebControls.Image uxImage_DefaultAssetTemplateMoreInfo;
    protected Label uxLabel_EnableLicenseManagementAgent;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_LicenseManagementAgent;
    protected Label uxLabel_TimeToRunLicenseManagementAgent;
    protected DropDownList uxDropDownList_TimeToRunLicenseManagementAgent;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunLicenseManagementAgent;
    protected RadPageView RadPageViewConfigurationItem;
    protected Panel uxPanel_ConfigurationItemSettings;
    protected Label uxLabel_EnableCIReminderAgent;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIReminderAgent;
    protected Label uxLabel;
    protected DropDownList uxDropDownList_CIReminderAgentTimeToRun;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIReminderAgent;
    protected Panel uxPanel_CIAutoCreateAgent;
    protected Label Label13;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateAgent;
    protected Label Label11;
    protected DropDownList uxDropDown_ConfigurationItemAutoCreateOptions;
    protected DropDownList uxDropDown_ConfigurationItemAutoCreateStartTime;
    protected Panel uxPanel_CIAutoCreateAsset;
    protected Label Label17;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateAssets;
    protected LinkButton uxLinkButton_CIAutoCreateSelectAssetTemplate;
    protected Label uxLabel_CIAutoCreateAsset;
    /// <summary>
    /// Hidden field of one template slot: it holds the picked configuration item's identifier as
    /// text, and the label next to it shows the item's name. Retrieve fills both from SysConfig,
    /// the picker's ItemSelected handler overwrites them, and Save and the run handlers parse the
    /// identifier with int.Parse.
    /// </summary>
    protected HiddenField uxHiddenField_CIAutoCreateAssetIdentifier;
    protected LinkButton uxLinkButton_CIAutoCreateAssetTypeMapping;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromAssets;
    protected Panel uxPanel_CIAutoCreateCustomers;
    protected Label Label18;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateCustomers;
    protected LinkButton uxLinkButton_CIAutoCreateSelectCustomerTemplate;
    protected Label uxLabel_CIAutoCreateCustomer;
    protected HiddenField uxHiddenField_CIAutoCreateCustomerIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromCustomers;
    protected Panel uxPanel_CIAutoCreateCustomerGroups;
    protected Label Label5;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateCustomerGroups;
    protected LinkButton uxLinkButton_CIAutoCreateSelectCustomerGroupTemplate;
    protected Label uxLabel_CIAutoCreateCustomerGroup;
    /// <summary>
    /// Relationship choice for the customer group template. Item values have the form
    /// "relationshipId:0" or "relationshipId:1"; uxConfigurationItemSelect_ItemSelected and
    /// Retrieve build them.
    /// </summary>
    protected DropDownList uxDropDownList_CIAutoCreateCustomerGroupRelationshipType;
    protected HiddenField uxHiddenField_CIAutoCreateCustomerGroupIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromCustomerGroups;
    protected Panel uxPanel_CIAutoCreateCompanies;
    protected Label Label19;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateCompanies;
    protected LinkButton uxLinkButton_CIAutoCreateSelectCompanyTemplate;
    protected Label uxLabel_CIAutoCreateCompany;
    protected HiddenField uxHiddenField_CIAutoCreateCompanyIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromCompanies;
    protected Panel uxPanel_CIAutoCreateReps;
    protected Label Label20;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateReps;
    protected LinkButton uxLinkButton_CIAutoCreateSelectRepTemplate;
    protected Label uxLabel_CIAutoCreateRep;
    protected HiddenField uxHiddenField_CIAutoCreateRepIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromReps;
    protected Panel uxPanel_CIAutoCreateRepGroups;
    protected Label Label7;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIAutoCreateRepGroups;
    protected LinkButton uxLinkButton_CIAutoCreateSelectRepGroupTemplate;
    protected Label uxLabel_CIAutoCreateRepGroup;
    protected DropDownList uxDropDownList_CIAutoCreateRepGroupRelationshipType;
    protected HiddenField uxHiddenField_CIAutoCreateRepGroupIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCIAutoCreateFromRepGroups;
    protected Panel uxPanel_CIGroupSyncAgent;
    protected Label Label6;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CIGroupSyncAgent;
    protected Label Label15;
    protected DropDownList uxDropDownList_CIGroupSyncOptions;
    protected DropDownList uxDropDownList_CIGroupSyncStartTime;
    protected Panel uxPanel_CISyncCustomerGroups;
    protected Label Label9;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CISyncCustomerGroups;
    protected LinkButton uxLinkButton_CISyncSelectCustomerTemplate;
    protected Label uxLabel_CiSyncCustomerTemplate;
    protected DropDownList uxDropDownList_CISyncCustomerGroupsRelationshipType;
    protected HtmlGenericControl uxDiv_CICustomerSyncMoreInfo;
    protected System.Web.UI.WebControls.Image uxImage_CICustomerSyncMoreInfo;
    protected HiddenField uxHiddenField_CISyncCustomerGroupsTemplateIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCISyncCustomerGroups;
    protected Panel uxPanel_CISyncRepGroups;
    protected Label Label12;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_CISyncRepGroups;
    protected LinkButton uxLinkButton_CISyncSelectRepTemplate;
    protected Label uxLabel_CiSyncRepTemplate;
    protected DropDownList uxDropDownList_CISyncRepGroupsRelationshipType;
    protected HtmlGenericControl uxDiv_CIRepSyncMoreInfo;
    protected System.Web.UI.WebControls.Image uxImage_CIRepSyncMoreInfo;
    protected HiddenField uxHiddenField_CISyncRepGroupsTemplateIdentifier;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCISyncRepGroups;
    /// <summary>
    /// Holds the shared uxConfigurationItemSelect picker, shown in place of
    /// uxPanel_ConfigurationItemSettings while a template is being chosen.
    /// </summary>
    protected PlaceHolder uxPlaceHolder_SelectConfigurationItem;
    protected ConfigurationItemSelect uxConfigurationItemSelect;
    protected Button uxButton_CancelCISelection;
    protected RadPageView PageViewArchive;
    protected Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButton_ArchiveAgent;
    protected Label uxLabel_ArchiveAgentTime;
    protected DropDownList uxDropDownList_ArchiveAgentTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunArchiveAgent;
    /// <summary>
    /// Number of days that Save reads with int.Parse; Retrieve fills it from
    /// ElapsedDaysForArchivingIncidents.
    /// </summary>
    protected HtmlInputText uxTextBox_NumberOfDaysElapsed;
    protected Label uxLabel_StatusesToArchive;
    /// <summary>
    /// Lists incident statuses of the Closed type plus any configured ones; Save turns the selected
    /// items into IncidentStatusesToArchive.
    /// </summary>
    protected ListBox uxListBox_StatusesToArchive;
    protected RadPageView PageViewDirectoryIntegration;
    protected Panel uxPanel_DirectoryIntegrationNAB;
    protected Label uxLabel_NABSync;
    protected DropDownList uxDropDownList_NabSyncInterval;
    protected DropDownList uxDropDownList_NabSyncStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxLinkButton_RunDominoAgent;
    protected Panel uxPanel_DirectoryIntegrationCRM;
    protected Label uxLabel_CRMSync;
    protected DropDownList uxDropDownList_CRMSyncInterval;
    protected DropDownList uxDropDownList_CRMSyncStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunCRMAgent;
    protected Panel uxPanel_DirectoryIntegrationRDB;
    protected Label uxLabel_RDBSync;
    protected DropDownList uxDropDownList_RDBSyncInterval;
    protected DropDownList uxDropDownList_RDBSyncStartTime;
    protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaButton uxFenvoliaButton_RunRDBSyncAgent;
    protected UpdatePanel uxUpdatePanel_SaveButton;
    protected Panel uxPanel_SaveButton;
    protected Button uxButton_Submit;
    /// <summary>
    /// Carries the archiving flag as last saved, as the "True"/"False" text that bool.ToString()
    /// gives. Retrieve sets it on first load and Save sets it again after each successful save.
    /// </summary>
    protected HiddenField uxHiddenField_InitialArchiveEnabledValue;
    /// <summary>
    /// Saved elapsed-days value as text, reset together with
    /// uxHiddenField_InitialArchiveEnabledValue.
    /// </summary>
    protected HiddenField uxHiddenField_NumberOfDaysElapsed;
    /// <summary>
    /// Saved archive statuses as a list of labels, each followed by ", ", for example "Closed,
    /// Resolved, ".
    /// </summary>
    protected HiddenField uxHiddenField_StatusesToArchive;
    /// <summary>
    /// Template identifier for auto asset creation. The run handler and Save parse it; Save stores
    /// 0 when the toggle is off or parsing fails.
    /// </summary>
    protected HiddenField uxHiddenField_AutoAssetCreateTemplateID;
    /// <summary>
    /// Template name that Page_Load copies back into uxLabelAutoAssetCreateTemplate on every
    /// postback.
    /// </summary>
    protected HiddenField uxHiddenField_AutoAssetCreateTemplateName;
    #endregion

    #region Public Properties
    /// <summary>
    /// ID of the link button that opened the shared template picker. It is kept in ViewState
    /// because the picker's ItemSelected event arrives on a later postback. The value is an empty
    /// string until a button has been clicked.
    /// </summary>
    public string SelectConfigurationItemLinkButtonId
    {
        get
        {
            return ViewState["SelectConfigurationItemLinkButtonId"] == null
                       ? string.Empty
                       : ViewState["SelectConfigurationItemLinkButtonId"].ToString();
        }
        set { ViewState["SelectConfigurationItemLinkButtonId"] = value; }
    }

    #endregion
    #region Private Properties
    /// <summary>
    /// GUID for this page, created on first read and stored in ViewState, so the same value comes
    /// back on every postback of this page in the browser.
    /// </summary>
    private string SessionKey
    {
        get
        {
            // The as-cast gives null both when the key is missing and when it holds something that
            // is not a string, so either case creates a new GUID.
            if (ViewState[SESSION_KEY] as string == null)
            {
                Guid sessionKey = Guid.NewGuid();
                ViewState.Add(SESSION_KEY, sessionKey.ToString());
            }

            return ViewState[SESSION_KEY] as string;
        }
    }
    /// <summary>
    /// Bag private to this page inside Session, keyed by SessionKey. If Session holds no
    /// ListDictionary under that key (first use or expired session), a new empty one is stored.
    /// Callers therefore never get null, but they may get an empty bag.
    /// </summary>
    private ListDictionary SessionItems
    {
        get
        {
            if (_sessionItems == null)
            {
                if (this.Session[SessionKey] as ListDictionary != null)
                {
                    _sessionItems = Session[SessionKey] as ListDictionary;
                }
                else
                {
                    // The chained assignment puts the same instance in the field and in Session,
                    // so later writes through SessionItems change the object that Session holds
                    // without storing it again.
                    Session[SessionKey] = _sessionItems = new ListDictionary();
                }
            }

            return _sessionItems;
        }
    }
    /// <summary>
    /// Maps each asset type to its configuration item template. On the first GET the map is built
    /// from configuration and parked in Session. On postbacks it is read from Session, and if the
    /// session copy is gone the user is redirected to the session-expired page. The setter writes
    /// both the field and Session.
    /// </summary>
    private Dictionary<AssetType, ConfigurationItem> AssetTypeCITemplateMappings
    {
        get
        {
            if (_assetTypeCITemplateMappings == null)
            {
                // Only the first request builds the map from configuration, so edits made in the
                // mapping dialog on later postbacks stay in place until the page is loaded again.
                if (!Page.IsPostBack)
                {
                    _assetTypeCITemplateMappings = new Dictionary<AssetType, ConfigurationItem>();
                    AssetTypeLoadSpan assetTypeLoadSpan = new AssetTypeLoadSpan(false);
                    assetTypeLoadSpan.Type.Load = true;

                    // One row is added per asset type the collection service returns for this load
                    // span.
                    foreach (AssetType assetType in AssetTypeCollectionService.Get(assetTypeLoadSpan))
                    {
                        // An asset type with no configured template gets a new ConfigurationItem
                        // as a placeholder rather than no entry, so the grid still shows a row for
                        // it.
                        ConfigurationItem citemplate = new ConfigurationItem();
                        // Linear search of the configured map with ==, stopping at the first
                        // match; the cost is the number of asset types times the number of
                        // configured mappings.
                        foreach (KeyValuePair<AssetType, ConfigurationItem> kvp in Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Agent.AssetTypeCITemplateMappings)
                        {
                            if (kvp.Key == assetType)
                            {
                                citemplate = kvp.Value;
                                break;
                            }
                        }
                       
                        // Dictionary.Add throws ArgumentException if the collection yields two
                        // asset types that are equal as keys.
                        _assetTypeCITemplateMappings.Add(assetType, citemplate);
                    }

                    SessionItems["AssetTypeCITemplateMappings"] = _assetTypeCITemplateMappings;
                }
                else
                {
                    if (SessionItems["AssetTypeCITemplateMappings"] as Dictionary<AssetType, ConfigurationItem> != null)
                    {
                        _assetTypeCITemplateMappings = SessionItems["AssetTypeCITemplateMappings"] as Dictionary<AssetType, ConfigurationItem>;
                    }
                    else
                    {
                        // Passing true for endResponse ends the request here, so the getter does
                        // not go on to return null on a postback. The current path and query are
                        // URL-encoded into the URL parameter so the error page can point back to
                        // this page.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
            }

            return _assetTypeCITemplateMappings;
        }
        set
        {
            _assetTypeCITemplateMappings = value;
            SessionItems["AssetTypeCITemplateMappings"] = _assetTypeCITemplateMappings;
        }
    }


    #endregion
    #region Protected Methods

    #region WebEventHandlers
    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Visibility of panels and tabs is worked out again on every request, postbacks included,
        // from SysConfig flags. A configuration change therefore shows on the next request.
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Followup.Enabled)
        {
            uxPanel_FollowupReminderAgent.Visible = false;
        }

        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts)
        {
            uxPanel_ServiceContractAgent.Visible = false;
        }

        // Rename the tab and hide the change scheduling agent if change management is not enabled.
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseChangeManagement)
        {
            // Tab indexes are fixed by position and paired with page views in this method: 1 with
            // PageViewIncidentChange, 2 with PageViewAsset, 3 with RadPageViewConfigurationItem, 4
            // with PageViewArchive and 5 with PageViewDirectoryIntegration. Reordering the tabs in
            // markup means changing these indexes.
            uxRadTabStrip.Tabs[1].Text = "Incident";
            uxPanel_ChangeScheduleAgent.Visible = false;
        }
        
        // Hide the asset tab if asset management is not enabled
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Asset.Enabled)
        {
            // The tab and its page view are hidden together so that they stay in step.
            uxRadTabStrip.Tabs[2].Visible = false;
            PageViewAsset.Visible = false;
        }

        // Hide the configuration item tab if CMDB is not enabled.
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseCMDB)
        {
            uxRadTabStrip.Tabs[3].Visible = false;
            RadPageViewConfigurationItem.Visible = false;
        }

        //Hide the Directory Integration tab if no directory synchronization is enabled
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.NABSyncEnabled && !Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMSyncEnabled && !Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBSyncEnabled)
        {
            // The tab is hidden only when all three sync types are off; each panel is then shown
            // or hidden on its own below.
            uxRadTabStrip.Tabs[5].Visible = false;
            PageViewDirectoryIntegration.Visible = false;
        }

        //Show the NAB panel if NAB synchronization is enabled.
        uxPanel_DirectoryIntegrationNAB.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.NABSyncEnabled;
            
        // A single disabled sync type only hides its own panel; the tab stays if another type is
        // on.
        if(!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMSyncEnabled)
        {
            uxPanel_DirectoryIntegrationCRM.Visible = false;
        }
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBSyncEnabled)
        {
            uxPanel_DirectoryIntegrationRDB.Visible = false;
        }
        if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Survey.Enabled)
        {
            uxPanel_SurveyAgent.Visible = false;
        }

        // Licences for asset management only also hide the incident/change, configuration item and
        // archive tabs and three agent panels. This block runs after the checks above and only
        // hides, so it never shows again anything they hid.
        if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly)
        {            
            uxPanel_NotificationAgent.Visible = false;
            uxPanel_SurveyAgent.Visible = false;

            uxRadTabStrip.Tabs[1].Visible = false;
            PageViewIncidentChange.Visible = false;
            
            uxRadTabStrip.Tabs[3].Visible = false;
            RadPageViewConfigurationItem.Visible = false;
            
            uxRadTabStrip.Tabs[4].Visible = false;
            PageViewArchive.Visible = false;
            
            uxPanel_AssetItemInventoryAgent.Visible = false;
        }

        // Controls are filled from configuration only on the first request; on postbacks they keep
        // their posted values, so unsaved edits survive partial postbacks.
        if (!Page.IsPostBack)
        {
            Retrieve();

            // Restricts the asset-type mapping picker to templates of the Asset associated item
            // type.
            uxConfigurationItemSelect_AssetTypeMappingSelection.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Asset;
        }
        else
        {
            // On postbacks the label is refilled from the hidden field, so the template name shown
            // for auto asset creation is the value that field posted.
            uxLabelAutoAssetCreateTemplate.Text = uxHiddenField_AutoAssetCreateTemplateName.Value;
        }        

        // For each interval drop-down, the value "1440" shows the paired start-time drop-down and
        // any other value hides it. Hiding uses CSS display:none rather than Visible=false, so the
        // start-time list is still rendered and posted and Save can read its SelectedItem whatever
        // the interval.
        if (uxDropDownList_AlertAgentInterval.SelectedValue == "1440")
        {
            uxDropDownList_AlertAgentStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_AlertAgentStartTime.Style.Add("display", "none");
        }
        if (uxDropDownList_SurveyAgentInterval.SelectedValue == "1440")
        {
            uxDropDownList_SurveyAgentStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_SurveyAgentStartTime.Style.Add("display", "none");
        }
        if (uxDropDownList_ServiceContractAgentInterval.SelectedValue == "1440")
        {
            uxDropDownList_ServiceContractAgentStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_ServiceContractAgentStartTime.Style.Add("display", "none");
        }
        // The start times for configuration item auto-create and group sync follow the same "1440"
        // rule.
        if (uxDropDown_ConfigurationItemAutoCreateOptions.SelectedValue == "1440")
        {
            uxDropDown_ConfigurationItemAutoCreateStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDown_ConfigurationItemAutoCreateStartTime.Style.Add("display", "none");
        }
        if (uxDropDownList_CIGroupSyncOptions.SelectedValue == "1440")
        {
            uxDropDownList_CIGroupSyncStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_CIGroupSyncStartTime.Style.Add("display", "none");
        }
        // The start times for directory sync follow the same rule, even when Page_Load hid their
        // panels above.
        if (uxDropDownList_NabSyncInterval.SelectedValue == "1440")
        {
            uxDropDownList_NabSyncStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_NabSyncStartTime.Style.Add("display", "none");
        }
        if (uxDropDownList_CRMSyncInterval.SelectedValue == "1440")
        {
            uxDropDownList_CRMSyncStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_CRMSyncStartTime.Style.Add("display", "none");
        }
        if (uxDropDownList_RDBSyncInterval.SelectedValue == "1440")
        {
            uxDropDownList_RDBSyncStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_RDBSyncStartTime.Style.Add("display", "none");
        }

        // The approval reminder start time follows the same rule.
        if (uxDropDownList_ApprovalReminderAgentInterval.SelectedValue == "1440")
        {
            uxDropDownList_ApprovalReminderAgentStartTime.Style.Add("display", "inline");
        }
        else
        {
            uxDropDownList_ApprovalReminderAgentStartTime.Style.Add("display", "none");
        }
    }

    /// <summary>
    /// Handles the Click event of the uxButton_Submit control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxButton_Submit_Click(object sender, EventArgs e)
    {
        // Save has no catch around its whole body, so an exception that escapes it is not turned
        // into the alert that HandleException shows.
        Save();
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_CiSelectTemplate control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_CiSelectTemplate_Click(object sender, EventArgs e)
    {
        // One handler serves all template link buttons. The sender's ID is stored so the later
        // ItemSelected postback knows which slot to fill. The cast expects a LinkButton; any other
        // sender gives null and a NullReferenceException on .ID.
        SelectConfigurationItemLinkButtonId = (sender as LinkButton).ID;
        // The settings panel and Save button are hidden while the picker is shown; ItemSelected
        // and uxButton_CancelCISelection_Click both show them again.
        uxPanel_ConfigurationItemSettings.Visible = false;
        uxPlaceHolder_SelectConfigurationItem.Visible = true;
        uxPanel_SaveButton.Visible = false;

        // Sets the picker's associated item type filter from the button ID. Customer and rep
        // templates share a filter between auto-create and group sync. An ID that matches none of
        // these leaves the picker's existing filter.
        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectAssetTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Asset;
        }

        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCustomerTemplate" ||
            SelectConfigurationItemLinkButtonId == "uxLinkButton_CISyncSelectCustomerTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Customer;
        }

        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCustomerGroupTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.CustomerGroup;
        }

        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCompanyTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.Company;
        }

        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectRepTemplate" ||
            SelectConfigurationItemLinkButtonId == "uxLinkButton_CISyncSelectRepTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.SupportRepresentative;
        }

        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectRepGroupTemplate")
        {
            uxConfigurationItemSelect.AssosiatedItemTypeFilter = ConfigurationItemAssociatedItemTypes.SupportRepresentativeGroup;
        }

        // Rebinding after the filter is set makes the picker list only items of the chosen type.
        uxConfigurationItemSelect.DataBind();
    }

    /// <summary>
    /// Handles the ItemSelected event of the uxConfigurationItemSelect control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemSelect.ConfigurationItemSelectEventArgs"/> instance containing the event data.</param>
    protected void uxConfigurationItemSelect_ItemSelected(object sender, ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
    {
        // Shows again the panels that the link-button handler hid, then writes the pick into the
        // slot named by SelectConfigurationItemLinkButtonId.
        uxPanel_ConfigurationItemSettings.Visible = true;
        uxPlaceHolder_SelectConfigurationItem.Visible = false;
        uxPanel_SaveButton.Visible = true;
        // Span that loads the relationship labels on both ends; only the group branches below load
        // the template with it.
        ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan();
        configurationItemLoadSpan.Type.Relationships.Label.Load = true;
        configurationItemLoadSpan.Type.Relationships.OppositeLabel.Load = true;

        // Plain template slots store only the identifier and the name.
        if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectAssetTemplate")
        {
            uxHiddenField_CIAutoCreateAssetIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateAsset.Text = e.SelectedConfigurationItemName;
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCustomerTemplate")
        {
            uxHiddenField_CIAutoCreateCustomerIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateCustomer.Text = e.SelectedConfigurationItemName;
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCustomerGroupTemplate")
        {
            uxHiddenField_CIAutoCreateCustomerGroupIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateCustomerGroup.Text = e.SelectedConfigurationItemName;

            // Group templates are loaded from the service to list the relationships their type
            // has. The drop-down gets two entries per relationship: "Opposite - Label" with value
            // "id:0", then "Label - Opposite" with value "id:1". For relationship 7 with Label "A"
            // and OppositeLabel "B" that gives "B - A" = "7:0" and "A - B" = "7:1". The digit
            // after the colon becomes the IsParent flag in Save.
            ConfigurationItem citemplate = ConfigurationItemService.Get(e.SelectedConfigurationItemIdentifier, configurationItemLoadSpan);

            // Clearing first removes the entries of a template picked earlier, so the list shows
            // only the new template's relationships.
            uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in citemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectCompanyTemplate")
        {
            uxHiddenField_CIAutoCreateCompanyIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateCompany.Text = e.SelectedConfigurationItemName;
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectRepTemplate")
        {
            uxHiddenField_CIAutoCreateRepIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateRep.Text = e.SelectedConfigurationItemName;
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CIAutoCreateSelectRepGroupTemplate")
        {
            uxHiddenField_CIAutoCreateRepGroupIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CIAutoCreateRepGroup.Text = e.SelectedConfigurationItemName;

            // Same two-entries-per-relationship build as the customer group branch, for the rep
            // group list.
            ConfigurationItem citemplate = ConfigurationItemService.Get(e.SelectedConfigurationItemIdentifier, configurationItemLoadSpan);

            uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in citemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CISyncSelectCustomerTemplate")
        {
            uxHiddenField_CISyncCustomerGroupsTemplateIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CiSyncCustomerTemplate.Text = e.SelectedConfigurationItemName;

            // Same build for the customer group sync list; a template whose type has no
            // relationships leaves the list empty.
            ConfigurationItem citemplate = ConfigurationItemService.Get(e.SelectedConfigurationItemIdentifier, configurationItemLoadSpan);

            uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in citemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
        }
        else if (SelectConfigurationItemLinkButtonId == "uxLinkButton_CISyncSelectRepTemplate")
        {
            uxHiddenField_CISyncRepGroupsTemplateIdentifier.Value = e.SelectedConfigurationItemIdentifier.ToString();
            uxLabel_CiSyncRepTemplate.Text = e.SelectedConfigurationItemName;

            // Same build for the rep group sync list.
            ConfigurationItem citemplate = ConfigurationItemService.Get(e.SelectedConfigurationItemIdentifier, configurationItemLoadSpan);

            uxDropDownList_CISyncRepGroupsRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in citemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
        }
    }

    /// <summary>
    /// Handles the Click event of the uxButton_CancelCISelection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxButton_CancelCISelection_Click(object sender, EventArgs e)
    {
        // Only reverses the panel swap; the hidden fields and labels keep their earlier values.
        uxPanel_ConfigurationItemSettings.Visible = true;
        uxPlaceHolder_SelectConfigurationItem.Visible = false;
        uxPanel_SaveButton.Visible = true;
    }
    
    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunSlaAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunSlaAgent_Click(object sender, EventArgs e)
    {
        // Runs incident SLA processing, then change SLA processing when change management is on.
        // Per-item failures come through the services' error events into _errorMessages. Each pass
        // that reported errors publishes one FenvoliaException, and the success log and alert
        // happen only if neither pass reported any.
        string message = "SLAs have been processed";
        bool hadErrors = false;
        try
        {
            //Incident SLAs
            Fenvolia.cSupport.Services.IncidentEscalationService incidentEscalationService = new Fenvolia.cSupport.Services.IncidentEscalationService();
            // The handler is attached before ProcessIncidents runs, so errors raised during
            // processing reach _errorMessages.
            incidentEscalationService.IncidentProcessError += new Fenvolia.cSupport.Services.IncidentEscalationErrorHandler(IncidentEscalationService_Error);
            incidentEscalationService.ProcessIncidents();
            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                hadErrors = true;
                HandleException(new FenvoliaException(_errorMessages.ToString()));
            }

            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseChangeManagement)
            {
                // Clearing the buffer keeps the incident errors, already published, out of the
                // change report.
                _errorMessages = null;

                //Change SLAs
                Fenvolia.cSupport.Services.ChangeEscalationService changeEscalationService = new Fenvolia.cSupport.Services.ChangeEscalationService();
                changeEscalationService.ChangeProcessError += new Fenvolia.cSupport.Services.ChangeEscalationErrorHandler(ChangeEscalationService_Error);
                changeEscalationService.ProcessChanges();
                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(_errorMessages.ToString()));
                }
            }

            if (!hadErrors)
            {
                LogMessage("SLA", message);
                DisplayMessage(message, "slaJS");
            }
        }
        catch (Exception ex)
        {
            // An exception thrown by either service skips the remaining pass and the success
            // message.
            HandleException(ex);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunNotificationAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunNotificationAgent_Click(object sender, EventArgs e)
    {
        // Runs up to six notification passes in order: incidents always, then problems, changes,
        // purchases, service contracts and configuration items as each feature flag allows. Each
        // pass has its own error handler writing to _errorMessages. A pass with errors publishes
        // its own exception, whose text says the rest of that pass was still processed.
        string message = "Notifications have been sent.";
        bool hadErrors = false;

        try
        {
            // Incident Notifications
            FacadeAgentServices::IncidentNotifications.IncidentNotificationHandler incidentNotificationHandler = new FacadeAgentServices::IncidentNotifications.IncidentNotificationHandler();
            incidentNotificationHandler.Error += new FacadeAgentServices::IncidentNotifications.IncidentNotificationErrorHandler(IncidentNotificationSender_Error);
            incidentNotificationHandler.Execute();

            // The first pass needs no reset because _errorMessages starts null on each request.
            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                hadErrors = true;
                HandleException(new FenvoliaException(string.Format("Incident Notification agent error(s):\n{0}\n\nAll other incident notifications have been processed.", _errorMessages.ToString())));
            }

            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseProblemManagement)
            {
                // Resetting before each later pass keeps every report limited to its own pass.
                _errorMessages = null;
                // Problem Notifications
                FacadeAgentServices::ProblemNotifications.ProblemNotificationHandler problemNotificationHandler = new FacadeAgentServices::ProblemNotifications.ProblemNotificationHandler();
                problemNotificationHandler.Error += new FacadeAgentServices::ProblemNotifications.ProblemNotificationErrorHandler(ProblemNotificationSender_Error);
                problemNotificationHandler.Execute();

                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(string.Format("Problem Notification agent error(s):\r\n{0}\r\n\r\nAll other problem notifications have been processed.", _errorMessages.ToString())));
                }
            }

            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseChangeManagement)
            {
                _errorMessages = null;
                // Change Notifications
                AgentServices::ChangeNotifications.ChangeNotificationHandler changeNotificationHandler = new AgentServices::ChangeNotifications.ChangeNotificationHandler();
                changeNotificationHandler.Error += new AgentServices::ChangeNotifications.ChangeNotificationErrorHandler(ChangeNotificationSender_Error);
                changeNotificationHandler.Execute();

                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(string.Format("Change Notification agent error(s):\r\n{0}\r\n\r\nAll other change notifications have been processed.", _errorMessages.ToString())));
                }
            }
            
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UsePurchasing)
            {
                _errorMessages = null;
                //Purchase Notifications
                AgentServices::PurchaseNotifications.PurchaseNotificationHandler purchaseNotificationHandler = new AgentServices::PurchaseNotifications.PurchaseNotificationHandler();
                purchaseNotificationHandler.Error += new AgentServices::PurchaseNotifications.PurchaseNotificationErrorHandler(PurchaseNotificationSender_Error);
                purchaseNotificationHandler.Execute();

                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(string.Format("Purchase Notification agent error(s):\r\n{0}\r\n\r\nAll other purchase notifications have been processed.", _errorMessages.ToString())));
                }
            }

            if(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts)
            {
                _errorMessages = null;
                // Service Contract Notifications
                FacadeAgentServices::ServiceContractNotifications.ServiceContractNotificationHandler serviceContractNotificationHandler = new FacadeAgentServices::ServiceContractNotifications.ServiceContractNotificationHandler();
                serviceContractNotificationHandler.Error += new FacadeAgentServices::ServiceContractNotifications.ServiceContractNotificationErrorHandler(ServiceContractNotificationSender_Error);
                serviceContractNotificationHandler.Execute();

                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(string.Format("Service Contract Notification agent error(s):\r\n{0}\r\n\r\nAll other service contract notifications have been processed.", _errorMessages.ToString())));
                }
            }

            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseCMDB)
            {
                _errorMessages = null;
                // Configuration Item Notifications
                FacadeAgentServices::ServiceContractNotifications.ConfigurationItemNotificationHandler configurationItemNotificationHandler = new FacadeAgentServices::ServiceContractNotifications.ConfigurationItemNotificationHandler();
                configurationItemNotificationHandler.Error += new FacadeAgentServices::ServiceContractNotifications.ConfigurationItemNotificationErrorHandler(ConfigurationItemNotificationSender_Error);
                configurationItemNotificationHandler.Execute();

                if (_errorMessages != null && _errorMessages.Length > 0)
                {
                    hadErrors = true;
                    HandleException(new FenvoliaException(string.Format("Configuration Item Notification agent error(s):\r\n{0}\r\n\r\nAll other configuration item notifications have been processed.", _errorMessages.ToString())));
                }
            }

            // Success is logged and shown only when no pass reported errors; a thrown exception
            // stops the remaining passes and goes to HandleException.
            if (!hadErrors)
            {
                LogMessage("Notification", message);
                DisplayMessage(message, "notifyJS");
            }
        }
        catch (Exception notificationsError)
        {
            HandleException(notificationsError);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunDatabaseMaintenanceAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunDatabaseMaintenanceAgent_Click(object sender, EventArgs e)
    {
        // A single static call with no error event; success is logged only if Execute returns
        // without throwing.
        string message = "Data has been cleaned up.";
        try
        {
            FacadeAgentServices::MiscellaneousTasks.CleanUpService.Execute();

            LogMessage("Maintenance", message);
            DisplayMessage(message, "maintJS");
        }
        catch (Exception dataMaxEx)
        {
            HandleException(dataMaxEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunEmailProcessingAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunEmailProcessingAgent_Click(object sender, EventArgs e)
    {
        // Processes incident emails. EmailProcessor_Error gathers failures of single messages with
        // sender and subject, and they are then published as one exception in place of the success
        // message.
        string message = "Emails have been processed.";
        try
        {
            FacadeAgentServices::EmailProcessing.EmailProcessor emailProcessor = new FacadeAgentServices::EmailProcessing.EmailProcessor();
            emailProcessor.Error += new FacadeAgentServices::EmailProcessing.EmailProcessingErrorHandler(EmailProcessor_Error);
            emailProcessor.ProcessIncidentEmails();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(string.Format("Email Processing agent error(s):\n{0}\n\nAll other email messages have been processed.", _errorMessages.ToString())));
            }
            else
            {
                LogMessage("Email Processing", message);
                DisplayMessage(message, "emailProcessJS");
            }
        }
        catch (Exception emailProcessEx)
        {
            HandleException(emailProcessEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunAssetReminderAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunAssetReminderAgent_Click(object sender, EventArgs e)
    {
        // Failures come through AssetNotification_Error, which writes a header into the buffer on
        // its first call; any content in the buffer replaces the success log with a published
        // exception.
        string message = "Asset reminders have been sent.";
        try
        {
            FacadeAgentServices::AssetReminders.ReminderNotificationHandler notificationHandler = new FacadeAgentServices::AssetReminders.ReminderNotificationHandler();
            notificationHandler.Error += new FacadeAgentServices::AssetReminders.AssetNotificationErrorHandler(AssetNotification_Error);
            notificationHandler.SendReminders();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(string.Format("Asset Reminder agent error(s):\r\n{0}\r\n\r\nAll other asset reminders have been sent.", _errorMessages.ToString())));
            }
            else
            {
                LogMessage("Asset Parts Inventory", message);
                DisplayMessage(message, "assetReminderAgentJS");
            }
        }
        catch (Exception assetReminderEx)
        {
            HandleException(assetReminderEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunAssetItemInventoryAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunAssetItemInventoryAgent_Click(object sender, EventArgs e)
    {
        // Uses the same AssetNotificationErrorHandler delegate type and handler method as the
        // reminder agent, so its error text gets the same header.
        string message = "Asset low unit count notifications have been sent.";
        try
        {
            FacadeAgentServices::AssetItemInventory.ItemInventoryNotificationHandler notificationHandler = new FacadeAgentServices::AssetItemInventory.ItemInventoryNotificationHandler();
            notificationHandler.Error += new FacadeAgentServices::AssetReminders.AssetNotificationErrorHandler(AssetNotification_Error);
            notificationHandler.SendNotifications();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(string.Format("Asset Unit Count Tracking agent error(s):\r\n{0}\r\n\r\nAll other asset low unit count notifications have been sent.", _errorMessages.ToString())));
            }
            else
            {
                LogMessage("Asset Low Unit Count Notification", message);
                DisplayMessage(message, "assetItemsInventoryAgentJS");
            }
        }
        catch (Exception itemInvAgentEx)
        {
            HandleException(itemInvAgentEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunLicenseManagementAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunLicenseManagementAgent_Click(object sender, EventArgs e)
    {
        // Errors are turned into a FenvoliaException thrown inside the try, so the catch below
        // both publishes it and skips the success log.
        string message = "License Management agent completed.";
        try
        {
            //run evaluation routines
            Fenvolia.cSupport.Services.AgentServices.LicenseManagementService licenseManagementService = new Fenvolia.cSupport.Services.AgentServices.LicenseManagementService();
            licenseManagementService.Error += new Fenvolia.cSupport.Services.AgentServices.LicenseManagementErrorHandler(LicenseManagement_Error);
            licenseManagementService.EvaluateLicenses();
            
            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                string eMsg = string.Format("License Management agent error(s):\r\n{0}\r\n\r\n", _errorMessages.ToString());
                // The buffer is cleared before the throw, so the text lives on only in the
                // exception.
                _errorMessages = null;
                throw new FenvoliaException(eMsg);
            }

            LogMessage("License Management", message);
            DisplayMessage(message, "licenseManagementAgentJS");
        }
        catch (Exception licensesEx)
        {
            HandleException(licensesEx);
        }
    }
    
    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunIncidentFollowupReminderAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunIncidentFollowupReminderAgent_Click(object sender, EventArgs e)
    {
        // Static send with no error event; only a thrown exception stops the success log.
        string message = "Followup reminders have been sent.";
        try
        {
            FacadeAgentServices::IncidentNotifications.FollowUpReminderSender.Execute();

            LogMessage("Followup Reminder", message);
            DisplayMessage(message, "followupReminderAgentJS");
        }
        catch (Exception followupRemindersEx)
        {
            HandleException(followupRemindersEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunCRMAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunCRMAgent_Click(object sender, EventArgs e)
    {
        // Copies server, database and SQL login settings from SysConfig into a ForeignDirectory of
        // the CRM type, then calls Sync. The settings are read when the button is clicked, so they
        // are the last saved configuration, not unsaved edits on this page.
        string message = "Microsoft® CRM Synchronization agent has finished synchronizing.";
        try
        {
            FacadeAgentServices::DirectoryServices.ForeignDirectory crmAgent = new FacadeAgentServices::DirectoryServices.ForeignDirectory(FacadeAgentServices::DirectoryServices.ForeignDirectoryTypes.MicrosoftCRM);
        
            crmAgent.CRM_Server = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMServerAddress;
            crmAgent.CRM_Database = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMDatabaseName;
            crmAgent.CRM_Username = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMSqlUserName;
            crmAgent.CRM_Password = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.CRMSqlPassword;
            crmAgent.Sync();
            
            LogMessage("Microsoft® CRM Synchronization", message);
            DisplayMessage(message, "followupReminderAgentJS");

        }
        catch (Exception crmAgentEx)
        {
            HandleException(crmAgentEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunRDBAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunRDBAgent_Click(object sender, EventArgs e)
    {
        // Variant for a relational database: the connection string, query, mapped column list and
        // the RDBEudAccessEnabled flag are copied from SysConfig before Sync.
        string message = "Remote Database Synchronization agent has finished synchronizing.";
        try
        {
            FacadeAgentServices::DirectoryServices.ForeignDirectory rdbSyncAgent = new FacadeAgentServices::DirectoryServices.ForeignDirectory(FacadeAgentServices::DirectoryServices.ForeignDirectoryTypes.RelationalDatabase);
            rdbSyncAgent.RDB_ConnectionString = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBConnectionString;
            rdbSyncAgent.RDB_Query = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBQuery;
            rdbSyncAgent.RDB_MappedColumns = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBColumData.ColumnList.MappedColumns;
            rdbSyncAgent.RDB_EudAccessEnabled = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.RDBEudAccessEnabled;
            rdbSyncAgent.Sync();

            LogMessage("Remote Database Synchronization", message);
            DisplayMessage(message, "followupReminderAgentJS");

        }
        catch (Exception crmAgentEx)
        {
            HandleException(crmAgentEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunDominoAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunDominoAgent_Click(object sender, EventArgs e)
    {
        // Directory sync for the ForeignDirectoryTypes member passed here: the search root and
        // credentials come from SysConfig, and the filter is set in code before Sync. The filter
        // "(&(mail=*))" is in LDAP syntax and keeps only entries that have a mail attribute.
        string message = "Domino Directory Synchronization agent has finished synchronizing.";
        try
        {
            FacadeAgentServices::DirectoryServices.ForeignDirectory dominoAgent = new FacadeAgentServices::DirectoryServices.ForeignDirectory(FacadeAgentServices::DirectoryServices.ForeignDirectoryTypes.LotusNotes);
            dominoAgent.Path = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.NABSearchRoot;
            dominoAgent.Filter = "(&(mail=*))";
            dominoAgent.Username = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.NABUsername;
            dominoAgent.Password = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Directory.Syncronization.NABPassword;
            dominoAgent.Sync();

            LogMessage("Domino Directory Synchronization", message);
            DisplayMessage(message, "followupReminderAgentJS");

        }
        catch (Exception dominoAgentEx)
        {
            HandleException(dominoAgentEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunArchiveAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunArchiveAgent_Click(object sender, EventArgs e)
    {
        // Archives incidents with the saved configuration. BuildArchiveStatusListXml turns the
        // configured statuses into an XML status list, which is passed with the elapsed-days value
        // to the archive proxy.
        string message = "Archive agent has finished processing.";

        // The catch sits inside the using block, so the proxy is disposed whether Archive succeeds
        // or throws.
        using (ArchiveProxyService proxy = new ArchiveProxyService())
        {
            try
            {
                proxy.Archive(FacadeAgentServices::Archive.ArchiveService.BuildArchiveStatusListXml(SysConfig.Agent.IncidentStatusesToArchive),
                                 SysConfig.Agent.ElapsedDaysForArchivingIncidents);

                LogMessage("Archive", message);
                DisplayMessage(message, "incidentArchivalAgentJS");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunSurveyAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunSurveyAgent_Click(object sender, EventArgs e)
    {
        // Static send; success is logged only when Execute does not throw.
        string message = "Surveys have been sent.";
        try
        {
            FacadeAgentServices::Survey.SurveySender.Execute();

            LogMessage("Survey", message);
            DisplayMessage(message, "surveyAgentJS");

        }
        catch (Exception surveyEx)
        {
            HandleException(surveyEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunAutoAssetCreateAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunAutoAssetCreateAgent_Click(object sender, EventArgs e)
    {
        // Reads the template identifier from the posted hidden field, which may differ from the
        // saved template, while the serial-number flag comes from saved configuration. An empty or
        // non-numeric field makes int.Parse throw a FormatException, which HandleException
        // publishes.
        string message = "Auto Asset Create from Inventory Scan Agent completed.";
        try
        {
            FacadeAgentServices::AutoAssetCreate.AutoAssetCreater.Execute(int.Parse(this.uxHiddenField_AutoAssetCreateTemplateID.Value), SysConfig.Agent.AutoAssetCreatePopulateSerialNumber);

            LogMessage("Auto Asset Create from Inventory Scan", message);
            DisplayMessage(message, "autoAssetCreateAgentJS");
        }
        catch (Exception exc)
        {
            HandleException(exc);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunTicketSchedulingAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunTicketSchedulingAgent_Click(object sender, EventArgs e)
    {
        // The same SchedulingService handles both ticket and change schedules; the
        // ScheduledEntityType argument chooses which.
        string message = "Ticket scheduling agent has finished processing.";
        try
        {
            Fenvolia.cSupport.Services.SchedulingService schedulingService = new Fenvolia.cSupport.Services.SchedulingService();
            schedulingService.ScheduleProcessError += new Fenvolia.cSupport.Services.SchedulingErrorHandler(scheduleService_ScheduleProcessError);
            schedulingService.ProcessSchedules(Fenvolia.cSupport.Enums.ScheduledEntityType.Ticket);

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(_errorMessages.ToString()));
            }
            else
            {
                LogMessage("Ticket Scheduling", message);
                DisplayMessage(message, "schedulingAgentJS");
            }
        }
        catch (Exception scheduleEX)
        {
            HandleException(scheduleEX);
        }
    }
    /// <summary>
    /// Error handler shared by both scheduling runs: it appends the full exception text followed by
    /// two line breaks. The empty catch swallows any failure while appending, so the handler does
    /// not throw back into the service that raised the event.
    /// </summary>
    private void scheduleService_ScheduleProcessError(object sender, Fenvolia.cSupport.Services.SchedulingErrorEventArgs e)
    {
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }
            _errorMessages.Append(e.Exception.ToString());
            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunChangeSchedulingAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunChangeSchedulingAgent_Click(object sender, EventArgs e)
    {
        // Same flow as the ticket scheduling handler, for change schedules, with the same error
        // handler.
        string message = "Change scheduling agent has finished processing.";
        try
        {
            Fenvolia.cSupport.Services.SchedulingService schedulingService = new Fenvolia.cSupport.Services.SchedulingService();
            schedulingService.ScheduleProcessError += new Fenvolia.cSupport.Services.SchedulingErrorHandler(scheduleService_ScheduleProcessError);
            schedulingService.ProcessSchedules(Fenvolia.cSupport.Enums.ScheduledEntityType.Change);

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(_errorMessages.ToString()));
            }
            else
            {
                LogMessage("Change Scheduling", message);
                DisplayMessage(message, "changeSchedulingAgentJS");
            }
        }
        catch (Exception scheduleEX)
        {
            HandleException(scheduleEX);
        }
    }

    /// <summary>
    /// Handles the OnStateChanged.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxToggleButtonRunFollowUpAgent_OnStateChanged(object sender, EventArgs e)
    {
        // Handler named for the follow-up toggle's state-change event. It runs the follow-up
        // reminder sender at once, with the same log entry and alert as the run button, and does
        // not store the toggle's new state.
        string message = "Followup reminders have been sent.";
        try
        {
            FacadeAgentServices::IncidentNotifications.FollowUpReminderSender.Execute();

            LogMessage("Followup Reminder", message);
            DisplayMessage(message, "followupReminderAgentJS");
        }
        catch (Exception followupRemindersEx)
        {
            HandleException(followupRemindersEx);
        }
    }
    
    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunAlertAgent.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunAlertAgent_Click(object sender, EventArgs e)
    {
        // Processes alerts; alertService_AlertProcessError collects per-item failures, and any
        // content replaces the success log with a published exception.
        string message = "Alert agent has finished processing.";
        try
        {
            Fenvolia.cSupport.Services.AlertProcessingService alertProcessService = new Fenvolia.cSupport.Services.AlertProcessingService();
            alertProcessService.AlertProcessError += new Fenvolia.cSupport.Services.AlertErrorHandler(alertService_AlertProcessError);
            alertProcessService.ProcessAlerts();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(_errorMessages.ToString()));
            }
            else
            {
                LogMessage("Alerts", message);
                DisplayMessage(message, "alertAgentJS");
            }
        }
        catch (Exception alertProcessEX)
        {
            HandleException(alertProcessEX);
        }
    }
    /// <summary>
    /// Same append-and-swallow pattern as the scheduling error handler.
    /// </summary>
    private void alertService_AlertProcessError(object sender, Fenvolia.cSupport.Services.AlertErrorEventArgs e)
    {
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }
            _errorMessages.Append(e.Exception.ToString());
            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunServiceContractAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunServiceContractAgent_Click(object sender, EventArgs e)
    {
        // Processes service contracts with the same error-collection flow as the alert agent.
        string message = "Service Contract agent has finished processing.";
        try
        {
            Fenvolia.cSupport.Services.ServiceContractProcessingService serviceContractProcessingService = new Fenvolia.cSupport.Services.ServiceContractProcessingService();
            serviceContractProcessingService.ServiceContractProcessError += new Fenvolia.cSupport.Services.ServiceContractErrorHandler(serviceContractService_ServiceContractProcessError);
            serviceContractProcessingService.ProcessServiceContracts();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(_errorMessages.ToString()));
            }
            else
            {
                LogMessage("Service Contracts", message);
                DisplayMessage(message, "serviceContractAgentJS");
            }
        }
        catch (Exception serviceContractEx)
        {
            HandleException(serviceContractEx);
        }

    }
    /// <summary>
    /// Same append-and-swallow pattern as the scheduling error handler.
    /// </summary>
    private void serviceContractService_ServiceContractProcessError(object sender, Fenvolia.cSupport.Services.ServiceContractErrorEventArgs e)
    {
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }
            _errorMessages.Append(e.Exception.ToString());
            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunApprovalReminderAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunApprovalReminderAgent_Click(object sender, EventArgs e)
    {
        // Sends approval reminders; success is logged unless the shared error buffer has content
        // or SendReminders throws.
        const string message = "Approval reminders have been sent.";
        try
        {
            AgentServices::ApprovalReminders.ApprovalReminderNotificationHandler notificationHandler = new AgentServices::ApprovalReminders.ApprovalReminderNotificationHandler();
            notificationHandler.SendReminders();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(string.Format("Approval Item Reminder agent error(s):\r\n{0}\r\n\r\nAll other approval reminders have been sent.", _errorMessages.ToString())));
            }
            else
            {
                LogMessage("Approval Reminder", message);
                DisplayMessage(message, "configurationItemReminderAgentJS");
            }
        }
        catch (Exception configurationItemReminderEx)
        {
            HandleException(configurationItemReminderEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemReminderAgent control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemReminderAgent_Click(object sender, EventArgs e)
    {
        // Sends configuration item reminders; ConfigurationItemNotification_Error writes a header
        // and one line per failure, and any content replaces the success log.
        const string message = "Configuration Item reminders have been sent.";
        try
        {
            AgentServices::CMDB.ConfigurationItemReminderNotificationHandler notificationHandler = new AgentServices::CMDB.ConfigurationItemReminderNotificationHandler();
            notificationHandler.Error +=new AgentServices::CMDB.ConfigurationItemReminderNotificationErrorHandler(ConfigurationItemNotification_Error);
            notificationHandler.SendReminders();

            if (_errorMessages != null && _errorMessages.Length > 0)
            {
                HandleException(new FenvoliaException(string.Format("Configuration Item Reminder agent error(s):\r\n{0}\r\n\r\nAll other configuration item reminders have been sent.", _errorMessages.ToString())));
            }
            else
            {
                LogMessage("Configuration Item Reminder", message);
                DisplayMessage(message, "configurationItemReminderAgentJS");
            }
        }
        catch (Exception configurationItemReminderEx)
        {
            HandleException(configurationItemReminderEx);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromAssets control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromAssets_Click(object sender, EventArgs e)
    {
        // Runs the auto-create service for assets with the template identifier posted in the
        // hidden field; int.Parse throws for an empty field, and HandleException handles that.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.Asset, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateAssetIdentifier.Value)));

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromCustomers control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromCustomers_Click(object sender, EventArgs e)
    {
        // Same as the asset run, for customers.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.Customer, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCustomerIdentifier.Value)));

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromCustomerGroups control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromCustomerGroups_Click(object sender, EventArgs e)
    {
        // Splits the chosen relationship value on ':'. For example "7:1" gives ["7","1"]:
        // relationship 7, and a parent flag of true because the second part is "1". A value
        // without a colon makes ddlSelected[1] throw IndexOutOfRangeException, which the catch
        // publishes. The customer template, the customer group template, the relationship and the
        // flag are all passed to the service.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            string[] ddlSelected = this.uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.SelectedValue.Split(new char[] { ':' });
            ConfigurationItemRelationship relationship = new ConfigurationItemRelationship(int.Parse(ddlSelected[0]));

            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.CustomerGroup, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCustomerIdentifier.Value)),
                new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCustomerGroupIdentifier.Value)),
                relationship,
                ddlSelected[1] == "1");

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromCompanies control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromCompanies_Click(object sender, EventArgs e)
    {
        // Same as the asset run, for companies.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.Company, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCompanyIdentifier.Value)));

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromReps control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromReps_Click(object sender, EventArgs e)
    {
        // Same as the asset run, for support reps.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.SupportRepresentative, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateRepIdentifier.Value)));

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }

    }

    /// <summary>
    /// Handles the Click event of the uxLinkButton_RunConfigurationItemAutoCreateFromRepGroups control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_RunConfigurationItemAutoCreateFromRepGroups_Click(object sender, EventArgs e)
    {
        // Same split as the customer group run; the rep template from
        // uxHiddenField_CIAutoCreateRepIdentifier is passed together with the rep group template.
        string message = "Configuration Item Auto Create Agent completed.";
        try
        {
            string[] ddlSelected = this.uxDropDownList_CIAutoCreateRepGroupRelationshipType.SelectedValue.Split(new char[] { ':' });
            ConfigurationItemRelationship relationship = new ConfigurationItemRelationship(int.Parse(ddlSelected[0]));

            AgentServices::CMDB.ConfigurationItemAutoCreateService.Execute(ConfigurationItemAssociatedItemTypes.SupportRepresentativeGroup, new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateRepIdentifier.Value)),
                new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateRepGroupIdentifier.Value)),
                relationship,
                ddlSelected[1] == "1");

            LogMessage("Configuration Item Auto Create", message);
            DisplayMessage(message, "CiAutoCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxFenvoliaButton_RunCISyncCustomerGroups control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxFenvoliaButton_RunCISyncCustomerGroups_Click(object sender, EventArgs e)
    {
        // Group sync takes only the group-sync template plus the relationship and flag parsed from
        // the "id:flag" value.
        string message = "Customer Support Rep Group Relationship Synchronization Agent completed.";
        try
        {
            string[] ddlSelected = this.uxDropDownList_CISyncCustomerGroupsRelationshipType.SelectedValue.Split(new char[] { ':' });
            ConfigurationItemRelationship relationship = new ConfigurationItemRelationship(int.Parse(ddlSelected[0]));

            AgentServices::CMDB.ConfigurationItemGroupSyncService.Execute(ConfigurationItemAssociatedItemTypes.CustomerGroup, 
                                                             new ConfigurationItem(int.Parse(uxHiddenField_CISyncCustomerGroupsTemplateIdentifier.Value)),
                                                             relationship,
                                                             ddlSelected[1] == "1");

            LogMessage("Customer Support Rep Group Relationship Synchronization", message);
            DisplayMessage(message, "CiGroupSyncCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Handles the Click event of the uxFenvoliaButton_RunCISyncRepGroups control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void uxFenvoliaButton_RunCISyncRepGroups_Click(object sender, EventArgs e)
    {
        // Same as the customer group sync, for support rep groups.
        string message = "Customer Support Rep Group Relationship Synchronization Agent completed.";
        try
        {
            string[] ddlSelected = this.uxDropDownList_CISyncRepGroupsRelationshipType.SelectedValue.Split(new char[] { ':' });
            ConfigurationItemRelationship relationship = new ConfigurationItemRelationship(int.Parse(ddlSelected[0]));

            AgentServices::CMDB.ConfigurationItemGroupSyncService.Execute(ConfigurationItemAssociatedItemTypes.SupportRepresentativeGroup,
                                                             new ConfigurationItem(int.Parse(uxHiddenField_CISyncRepGroupsTemplateIdentifier.Value)),
                                                             relationship,
                                                             ddlSelected[1] == "1");

            LogMessage("Customer Support Rep Group Relationship Synchronization", message);
            DisplayMessage(message, "CiGroupSyncCreateAgentJS");
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }
    #endregion
    #endregion

    #region Private Methods
    /// <summary>
    /// Handles the exception.
    /// </summary>
    /// <param name="ex">The ex.</param>
    private void HandleException(Exception ex)
    {
        // Publishes the exception through ExceptionManager, then shows one generic alert; the
        // details go only to the published log, not to the browser.
        ExceptionManager.Publish(ex);
        // Because the key "errorMsgJS" is fixed, a second call in the same request registers no
        // further block, since ScriptManager ignores a repeated type and key. Several failures in
        // one run therefore show a single alert while each one is still published.
        DisplayMessage("An error occurred. See the Event Log for details.", "errorMsgJS");
    }

    /// <summary>
    /// Displays messages.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="scriptName">Name of the script.</param>
    private void DisplayMessage(string message, string scriptName)
    {
        // Registers an inline alert keyed by the page type and scriptName; false means the string
        // already carries its own script tags. Distinct script names let a success alert and the
        // error alert both appear in one response.
        ScriptManager.RegisterClientScriptBlock(this, GetType(), scriptName, "<script language=\"JavaScript\">alert( \"" + message + "\" );</script>", false);
    }

    /// <summary>
    /// Handles the Error event of the EmailProcessor control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.EmailProcessing.EmailProcessingErrorEventArgs"/> instance containing the event data.</param>
    private void EmailProcessor_Error(object sender, FacadeAgentServices::EmailProcessing.EmailProcessingErrorEventArgs e)
    {
        // Creates the buffer on the first error, then appends one block per failed message: the
        // sender, the quoted subject, the full exception text and a blank line. For sender
        // <sender> and subject "Hi" the block starts 'An error occurred while processing an email
        // from <sender> with a subject of "Hi":'.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder();
        }

        _errorMessages.Append("An error occurred while processing an email from ");
        _errorMessages.Append(e.EmailFrom);
        _errorMessages.Append(" with a subject of \"");
        _errorMessages.Append(e.EmailSubject);
        _errorMessages.Append("\":\n");
        _errorMessages.Append(e.Exception.ToString());
        _errorMessages.Append("\n\n");
    }

    /// <summary>
    /// Handles the Error event of the AssetNotification control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.AssetReminders.AssetNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void AssetNotification_Error(object sender, FacadeAgentServices::AssetReminders.AssetNotificationErrorEventArgs e)
    {
        // The header is written only when the buffer is created, so the report reads: header,
        // blank line, then one e.Message per line. If the buffer already had content, no header is
        // added.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder("An error occurred while sending the following notifications:\n\n");
        }
        _errorMessages.Append(e.Message);
        _errorMessages.Append("\n");
    }

    /// <summary>
    /// Handles the Error event of the ConfigurationItemNotification control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.AgentServices.CMDB.ConfigurationItemReminderNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void ConfigurationItemNotification_Error(object sender, AgentServices::CMDB.ConfigurationItemReminderNotificationErrorEventArgs e)
    {
        // Same header-then-lines format as AssetNotification_Error, for configuration item
        // reminders.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder("An error occurred while sending the following notifications:\n\n");
        }
        _errorMessages.Append(e.Message);
        _errorMessages.Append("\n");
    }

    /// <summary>
    /// Handles the Error event of the LicenseManagementService control.
    /// </summary>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Services.AgentServices.LicenseManagementErrorEventArgs"/> instance containing the event data.</param>
    private void LicenseManagement_Error(Fenvolia.cSupport.Services.AgentServices.LicenseManagementErrorEventArgs e)
    {
        // Same header-then-lines format; this handler takes no sender parameter, matching the
        // LicenseManagementErrorHandler delegate it is wrapped in.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder("An error occurred while sending condition exceeded notifications for the following software license profiles:\n\n");
        }
        _errorMessages.Append(e.Message);
        _errorMessages.Append("\n");
    }

    /// <summary>
    /// Handles the Error event of the IncidentEscalationService control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Services.IncidentEscalationErrorEventArgs"/> instance containing the event data.</param>
    private void IncidentEscalationService_Error(object sender, Fenvolia.cSupport.Services.IncidentEscalationErrorEventArgs e)
    {
        // Names the incident number only when the event carries a saved incident (not null and not
        // IsNew); otherwise it writes a generic line. The exception text and a blank line follow
        // in both cases.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder();
        }

        if (e.Incident != null && !e.Incident.IsNew)
        {
            _errorMessages.Append("An error occurred when handling SLAs for incident number ");
            _errorMessages.Append(e.Incident.Number);
            _errorMessages.Append(":\n");
        }
        else
        {
            _errorMessages.Append("An error occurred when handling SLAs:\n");
        }
        _errorMessages.Append(e.Exception.ToString());
        _errorMessages.Append("\n\n");
    }

    /// <summary>
    /// Handles the Error event of the ChangeEscalationService control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Services.ChangeEscalationErrorEventArgs"/> instance containing the event data.</param>
    private void ChangeEscalationService_Error(object sender, Fenvolia.cSupport.Services.ChangeEscalationErrorEventArgs e)
    {
        // Same as the incident handler, naming the change number when the event carries a saved
        // change.
        if (_errorMessages == null)
        {
            _errorMessages = new StringBuilder();
        }

        if (e.Change != null && !e.Change.IsNew)
        {
            _errorMessages.Append("An error occurred when handling SLAs for change number ");
            _errorMessages.Append(e.Change.Number);
            _errorMessages.Append(":\n");
        }
        else
        {
            _errorMessages.Append("An error occurred when handling SLAs:\n");
        }
        _errorMessages.Append(e.Exception.ToString());
        _errorMessages.Append("\n\n");
    }

    /// <summary>
    /// Handle the error creation of the Incident Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.IncidentNotifications.IncidentNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void IncidentNotificationSender_Error(object sender, FacadeAgentServices::IncidentNotifications.IncidentNotificationErrorEventArgs e)
    {
        // Appends the full exception text and two line breaks; the empty catch stops any failure
        // while appending from reaching the notification handler.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());

            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }

    /// <summary>
    /// Handle the error creation of the Problem Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.ProblemNotifications.ProblemNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void ProblemNotificationSender_Error(object sender, FacadeAgentServices::ProblemNotifications.ProblemNotificationErrorEventArgs e)
    {
        // Same append-and-swallow pattern, for problem notifications.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());


            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }

    /// <summary>
    /// Handle the error creation of the Change Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.AgentServices.ChangeNotifications.ChangeNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void ChangeNotificationSender_Error(object sender, AgentServices::ChangeNotifications.ChangeNotificationErrorEventArgs e)
    {
        // Same append-and-swallow pattern, for change notifications.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());

            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }

    /// <summary>
    /// Handle the error creation of the Purchase Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.AgentServices.PurchaseNotifications.PurchaseNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void PurchaseNotificationSender_Error(object sender, AgentServices::PurchaseNotifications.PurchaseNotificationErrorEventArgs e)
    {
        // Same append-and-swallow pattern, for purchase notifications.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());

            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }

    /// <summary>
    /// Handle the error creation of the Service Contract Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications.ServiceContractNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void ServiceContractNotificationSender_Error(object sender, FacadeAgentServices::ServiceContractNotifications.ServiceContractNotificationErrorEventArgs e)
    {
        // Same append-and-swallow pattern, for service contract notifications.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());

            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }

    /// <summary>
    /// Handle the error creation of the Configuration Item Notification Task.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications.ConfigurationItemNotificationErrorEventArgs"/> instance containing the event data.</param>
    private void ConfigurationItemNotificationSender_Error(object sender, FacadeAgentServices::ServiceContractNotifications.ConfigurationItemNotificationErrorEventArgs e)
    {
        // Same append-and-swallow pattern, for configuration item notifications.
        try
        {
            if (_errorMessages == null)
            {
                _errorMessages = new StringBuilder();
            }

            _errorMessages.Append(e.Exception.ToString());

            _errorMessages.Append(Environment.NewLine);
            _errorMessages.Append(Environment.NewLine);
        }
        catch
        {
            //just continue along
        }
    }
    /// <summary>
    /// Logs the message.
    /// </summary>
    /// <param name="agentName">Name of the agent.</param>
    /// <param name="message">The message.</param>
    private void LogMessage(string agentName, string message)
    {
        // Looks up the current user's full name through a short-lived RepProxyService, disposed by
        // the using block right after the call, then formats AGENT_RUN_MESSAGE and publishes it
        // through LoggingManager. Every caller calls it inside its try, so a failed name lookup is
        // reported as an agent error and the success alert is skipped.
        string repFullName = string.Empty;

        using (RepProxyService repService = new RepProxyService())
        {
            repFullName = repService.GetRepFullName(CurrentRepProxyService.SupportRepresentative.Identifier);
        }

        // Replaces the parameter with the full entry; the constant sets the order of the
        // placeholders.
        message = string.Format(AGENT_RUN_MESSAGE, Environment.NewLine, agentName, repFullName, message);

        // Log that an agent was run manually.
        LoggingManager.Publish(message);
    }
    #endregion

    #region AssetTypeCITemplateMappings
    /// <summary>
    /// Static select method of uxObjectDataSource_AssetTypeCITemplateMapping. It returns the map
    /// handed in through the Selecting event, which lets a static method serve data that lives in
    /// this page's Session bag. ObjectDataSource calls a static select method without creating an
    /// instance of the type.
    /// </summary>
    public static Dictionary<AssetType, ConfigurationItem> uxObjectDataSource_AssetTypeCITemplateMapping_Select(Dictionary<AssetType, ConfigurationItem> assetTypeMappings)
    {
        return assetTypeMappings;
    }

    /// <summary>
    /// Handles the Selecting event of the uxObjectDataSource_AssetTypeCITemplateMapping control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
    protected void uxObjectDataSource_AssetTypeCITemplateMapping_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        // The parameter name "assetTypeMappings" matches the select method's parameter name, which
        // is how ObjectDataSource binds input parameters. Reading the property here redirects if
        // the session copy has expired.
        e.InputParameters.Add("assetTypeMappings", AssetTypeCITemplateMappings);
    }

    /// <summary>
    /// Handles the ItemSelected event of the uxConfigurationItemSelect_AssetTypeMappingSelection control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemSelect.ConfigurationItemSelectEventArgs"/> instance containing the event data.</param>
    protected void uxConfigurationItemSelect_AssetTypeMappingSelection_ItemSelected(object sender, ConfigurationItemSelect.ConfigurationItemSelectEventArgs e)
    {
        // Finds the entry whose asset type identifier, as text, equals the hidden field, and gives
        // it a new ConfigurationItem with the picked identifier and name. The break leaves the
        // loop right after the write into the dictionary being enumerated.
        foreach (KeyValuePair<AssetType, ConfigurationItem> kvp in AssetTypeCITemplateMappings)
        {
            if (kvp.Key.Identifier.ToString() == uxHiddenField_CurrentAssetType.Value)
            {
                // The value is replaced rather than edited in place, so the earlier template
                // object is left untouched.
                AssetTypeCITemplateMappings[kvp.Key] = new ConfigurationItem(e.SelectedConfigurationItemIdentifier);
                AssetTypeCITemplateMappings[kvp.Key].Name = e.SelectedConfigurationItemName;

                break;
            }
        }
        // Rebinding runs the Selecting event again, which passes the updated session map to the
        // grid; Update refreshes the dialog's partial-page region in this response.
        uxGridView_AssetTypeCITemplateMapping.DataBind();
        uxUpdatePanel_AssetTypeMapping.Update();

        // Startup script that closes the picker dialog in the browser once the partial postback
        // has completed.
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "closeDialog", string.Format("FenvoliaDialog.close('{0}');", uxDialog_ConfigurationItemTemplateSelect.ClientID), true);
    }

    /// <summary>
    /// Handles the Command event of the uxLinkButton_ClearCITemplate control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Web.UI.WebControls.CommandEventArgs"/> instance containing the event data.</param>
    protected void uxLinkButton_ClearCITemplate_Command(object sender, CommandEventArgs e)
    {
        // Resets the matching entry to an empty ConfigurationItem; Save writes only entries whose
        // template is not IsNew. CommandArgument is parsed on each pass of the loop, and a
        // non-numeric argument throws FormatException.
        foreach (KeyValuePair<AssetType, ConfigurationItem> kvp in AssetTypeCITemplateMappings)
        {
            if (kvp.Key.Identifier == int.Parse(e.CommandArgument.ToString()))
            {
                AssetTypeCITemplateMappings[kvp.Key] = new ConfigurationItem();
                break;
            }
        }
        uxGridView_AssetTypeCITemplateMapping.DataBind();
    }
    #endregion

    #region Initial Retrieve_Save
    /// <summary>
    /// Retrieves this instance.
    /// </summary>
    private void Retrieve()
    {
        #region Global Settings

        // Follow-Up Agent and Other Incdient Settings

        uxHiddenField_InitialArchiveEnabledValue.Value = SysConfig.Agent.IncidentArchivingEnabled.ToString();
        // The elapsed-days value is written twice: into this editable text box and, further down,
        // into uxHiddenField_NumberOfDaysElapsed.
        uxTextBox_NumberOfDaysElapsed.Value = SysConfig.Agent.ElapsedDaysForArchivingIncidents.ToString();

        // Drop-downs are set with Items.FindByValue(...).Selected = true, which needs the stored
        // value to exist among the list items; FindByValue returns null otherwise and the
        // assignment throws NullReferenceException. Thresholds are matched through ToString(), so
        // a stored 60 must match an item value "60".
        uxDropDownList_NotifyInterval.Items.FindByValue(SysConfig.Agent.NotifyThreshold.ToString()).Selected = true;
        uxDropDownList_SLAInterval.Items.FindByValue(SysConfig.Agent.SlaThreshold.ToString()).Selected = true;

        uxDropDownList_EmailProcessingInterval.Items.FindByValue(SysConfig.Agent.EmailProcessingThreshold.ToString()).Selected = true;

        uxToggleButton_AssetRemidersAgent.On = SysConfig.Agent.AssetRemindersEnabled;
        // Start times are already strings and are matched against item values directly.
        uxDropDownList_AssetReminders.Items.FindByValue(SysConfig.Agent.AssetReminderStartTime).Selected = true;
        uxToggleButton_AssetItemInventoryAgent.On = SysConfig.Agent.AssetItemInventoryAgentEnabled;
        uxDropDownList_AssetItemInventory.Items.FindByValue(SysConfig.Agent.AssetItemInventoryAgentStartTime).Selected = true;

        uxToggleButton_LicenseManagementAgent.On = SysConfig.Agent.LicenseManagementEnabled;
        uxDropDownList_TimeToRunLicenseManagementAgent.Items.FindByValue(SysConfig.Agent.LicenseManagementStartTime).Selected = true;

        uxDropDownList_FollowupReminder.Items.FindByValue(SysConfig.Agent.IncidentFollowupReminderStartTime).Selected = true;
        uxToggleButton_FollowupReminderEnabled.On = SysConfig.Agent.IncidentFollowupRemindersEnabled;
        
        uxToggleButton_AssetAutoCreateAgent.On = SysConfig.Agent.AutoAssetCreateEnabled;
        // The template identifier goes into the hidden field as text; its name is looked up below.
        uxHiddenField_AutoAssetCreateTemplateID.Value = SysConfig.Agent.AutoAssetCreateTemplateID.ToString();

        uxToggleButton_ApprovalReminderAgentEanbled.On = SysConfig.Agent.ApprovalReminderAgentEnabled;
        uxDropDownList_ApprovalReminderAgentInterval.Items.FindByValue(SysConfig.Agent.ApprovalReminderAgentThreshold.ToString()).Selected = true;
        uxDropDownList_ApprovalReminderAgentStartTime.Items.FindByValue(SysConfig.Agent.ApprovalReminderAgentStartTime).Selected = true;
        #region New Auto Asset Create Template

        // The asset proxy is disposed in finally whether or not GetAssetDetails throws; an
        // exception still leaves Retrieve.
        AssetProxyService assetService = new AssetProxyService();

        DataSet dsAssetDetails;

        try
        {
            dsAssetDetails = assetService.GetAssetDetails(SysConfig.Agent.AutoAssetCreateTemplateID);
        }
        finally
        {
            if (assetService != null)
            {
                assetService.Dispose();
            }
        }

        // The label and its hidden copy are set only when the first table has at least one row,
        // read from the "NAME" column of row 0; otherwise they keep their markup values.
        if (dsAssetDetails != null && dsAssetDetails.Tables[0] != null && dsAssetDetails.Tables[0].Rows.Count > 0)
        {
            uxLabelAutoAssetCreateTemplate.Text = dsAssetDetails.Tables[0].Rows[0]["NAME"].ToString();
            // Page_Load puts this hidden copy back into the label on postbacks.
            uxHiddenField_AutoAssetCreateTemplateName.Value = uxLabelAutoAssetCreateTemplate.Text;
        }
        #endregion

        uxToggleButton_AssetInventoryScanAgent.On = SysConfig.Agent.AssetInventoryScannerEnabled;

        #endregion

        #region Directory Integration

        // Directory sync values are loaded even when Page_Load hides their panels, so Save always
        // has a selection to read.
        uxDropDownList_NabSyncInterval.Items.FindByValue(SysConfig.Agent.NABSyncThreshold.ToString()).Selected = true;
        uxDropDownList_NabSyncStartTime.Items.FindByValue(SysConfig.Agent.NABSyncStartTime.ToString()).Selected = true;

        uxDropDownList_CRMSyncInterval.Items.FindByValue(SysConfig.Agent.CRMSyncThreshold.ToString()).Selected = true;
        uxDropDownList_CRMSyncStartTime.Items.FindByValue(SysConfig.Agent.CRMSyncStartTime.ToString()).Selected = true;

        uxDropDownList_RDBSyncInterval.Items.FindByValue(SysConfig.Agent.RDBSyncThreshold.ToString()).Selected = true;
        uxDropDownList_RDBSyncStartTime.Items.FindByValue(SysConfig.Agent.RDBSyncStartTime.ToString()).Selected = true;

        #endregion Directory Integration

        #region Incident Settings
        // Archive Agent Setting

        uxToggleButton_ArchiveAgent.On = SysConfig.Agent.IncidentArchivingEnabled;
        uxDropDownList_ArchiveAgentTime.Items.FindByValue(SysConfig.Agent.ArchiveIncidentStartTime).Selected = true;
        uxDropDownList_Scheduling.Items.FindByValue(SysConfig.Agent.SchedulingThreshold.ToString()).Selected = true;
        uxDropDownList_ChangeScheduling.Items.FindByValue(SysConfig.Agent.ChangeSchedulingThreshold.ToString()).Selected = true;

        IncidentStatusLoadSpan incidentStatusLoadSpan = new IncidentStatusLoadSpan(false);
        incidentStatusLoadSpan.Label.Load = true;
        // The list is filled with statuses of the Closed type, those of the incidents the agent
        // archives. Configured statuses that are not in that list are appended by the loop below
        // so they still show as selected.
        foreach (IncidentStatus status in IncidentStatusCollectionService.Get(incidentStatusLoadSpan, IncidentStatusTypes.Closed, true, true))
        {
            // Item text is the status label and the value is its identifier as text; Save parses
            // the value back with int.Parse.
            uxListBox_StatusesToArchive.Items.Add(new ListItem(status.Label, status.Identifier.ToString()));
        }

        ListItem foundListItem = null;
        StringBuilder statusNames = new StringBuilder();
        
        foreach (IncidentStatus status in SysConfig.Agent.IncidentStatusesToArchive)
        {
            // Lookup by identifier. A configured status missing from the Closed list is appended
            // with its own label, so it still shows selected and is saved again.
            foundListItem = uxListBox_StatusesToArchive.Items.FindByValue(status.Identifier.ToString());
            if (foundListItem == null)
            {
                foundListItem = new ListItem(status.Label, status.Identifier.ToString());
                uxListBox_StatusesToArchive.Items.Add(foundListItem);
            }

            // Builds the list for the hidden field: statuses A and B give "A, B, ", keeping the
            // trailing separator.
            statusNames.AppendFormat("{0}, ", status.Label);

            foundListItem.Selected = true;
        }

        uxHiddenField_NumberOfDaysElapsed.Value = SysConfig.Agent.ElapsedDaysForArchivingIncidents.ToString();
        uxHiddenField_StatusesToArchive.Value = statusNames.ToString();
        #endregion

        #region Other Agent Settings

        // Database Maintenance Agent

        uxDropDownList_DBMaintenance.Items.FindByValue(SysConfig.Agent.DbMaintenanceStartTime).Selected = true;

        // Survey Agent

        uxDropDownList_SurveyAgentInterval.Items.FindByValue(SysConfig.Agent.SurveyAgentThreshold.ToString()).Selected = true;
        uxDropDownList_SurveyAgentStartTime.Items.FindByValue(SysConfig.Agent.SurveyAgentStartTime.ToString()).Selected = true;
                
        // Alert Agent

        uxDropDownList_AlertAgentInterval.Items.FindByValue(SysConfig.Agent.AlertAgentThreshold.ToString()).Selected = true;
        uxDropDownList_AlertAgentStartTime.Items.FindByValue(SysConfig.Agent.AlertAgentStartTime.ToString()).Selected = true;

        // Service Contract Agent

        uxDropDownList_ServiceContractAgentInterval.Items.FindByValue(SysConfig.Agent.ServiceContractAgentThreshold.ToString()).Selected = true;
        uxDropDownList_ServiceContractAgentStartTime.Items.FindByValue(SysConfig.Agent.ServiceContractAgentStartTime.ToString()).Selected = true;

        #endregion

        #region Configuration Item Settings

        // Configuration Item Reminder Agent

        uxToggleButton_PopulateSerialNumber.On = SysConfig.Agent.AutoAssetCreatePopulateSerialNumber;

        ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan();


        uxToggleButton_CIReminderAgent.On = SysConfig.Agent.ConfigurationItemRemindersEnabled;
        uxDropDownList_CIReminderAgentTimeToRun.Items.FindByValue(SysConfig.Agent.ConfigurationItemReminderStartTime).Selected = true;

        // Configuration Item Auto Create Agent

        uxToggleButton_CIAutoCreateAgent.On = SysConfig.Agent.ConfigurationItemAutoCreatesEnabled;
        // The auto-create start time is set only when the threshold value exists in the options
        // list; an unknown threshold leaves both lists at their default selection.
        foundListItem = uxDropDown_ConfigurationItemAutoCreateOptions.Items.FindByValue(SysConfig.Agent.ConfigurationItemAutoCreateThreshold.ToString());
        if (foundListItem != null)
        {
            foundListItem.Selected = true;
            uxDropDown_ConfigurationItemAutoCreateStartTime.Items.FindByValue(SysConfig.Agent.ConfigurationItemAutoCreateStartTime.ToString()).Selected = true;
        }

        // A template slot counts as on when its saved template is not IsNew; the hidden field and
        // label get the template's identifier and name either way.
        uxToggleButton_CIAutoCreateAssets.On = !SysConfig.Agent.ConfigurationItemAutoCreateAssetTemplate.IsNew;
        uxHiddenField_CIAutoCreateAssetIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateAssetTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateAsset.Text = SysConfig.Agent.ConfigurationItemAutoCreateAssetTemplate.Name;
        
        uxToggleButton_CIAutoCreateCustomers.On = !SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.IsNew;
        uxHiddenField_CIAutoCreateCustomerIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateCustomer.Text = SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.Name;
        
        // The customer group toggle needs both the customer template and the customer group
        // template saved. This matches Save, which keeps a group template only when the customer
        // toggle is on too.
        uxToggleButton_CIAutoCreateCustomerGroups.On    = !SysConfig.Agent.ConfigurationItemAutoCreateCustomerTemplate.IsNew &&
                                                          !SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.IsNew;
        uxHiddenField_CIAutoCreateCustomerGroupIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateCustomerGroup.Text = SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.Name;

        if (!SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.IsNew)
        {
            // Label loading for both relationship ends is switched on before Type.Relationships is
            // read, because the entries below use both Label and OppositeLabel.
            SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.LoadSpan.Type.Relationships.Label.Load = true;
            SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.LoadSpan.Type.Relationships.OppositeLabel.Load = true;

            // Same two-entries-per-relationship build as in
            // uxConfigurationItemSelect_ItemSelected.
            uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupTemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);
                
                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
            // Looks for the saved pair by value: "id:1" when IsParent is true, else "id:0".
            // Relationship 12 saved as parent is found under "12:1".
            foundListItem = uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.FindByValue(string.Format("{0}:{1}", SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.Identifier.ToString(), SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent ? "1" : "0"));

            if (foundListItem != null)
            {
                foundListItem.Selected = true;
            }
            else if (SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent)
            {
                // If the saved pair is not among the template's relationships, one extra item is
                // added and selected, so the saved value posts back unchanged on Save. Parent
                // pairs get "Label - Opposite" with ":1", others "Opposite - Label" with ":0", the
                // same text order as the built list.
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.Label, SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.OppositeLabel), SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.Identifier.ToString() + ":1");

                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
            else
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.OppositeLabel, SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.Label), SysConfig.Agent.ConfigurationItemAutoCreateCustomerGroupRelationship.Identifier.ToString() + ":0");

                uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
        }
        
        uxToggleButton_CIAutoCreateCompanies.On = !SysConfig.Agent.ConfigurationItemAutoCreateCompanyTemplate.IsNew;
        uxHiddenField_CIAutoCreateCompanyIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateCompanyTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateCompany.Text = SysConfig.Agent.ConfigurationItemAutoCreateCompanyTemplate.Name;
        
        uxToggleButton_CIAutoCreateReps.On      = !SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.IsNew;
        uxHiddenField_CIAutoCreateRepIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateRep.Text = SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.Name;
        
        // The rep group toggle follows the same two-template rule as customer groups.
        uxToggleButton_CIAutoCreateRepGroups.On = !SysConfig.Agent.ConfigurationItemAutoCreateRepTemplate.IsNew &&
                                                  !SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.IsNew;
        uxHiddenField_CIAutoCreateRepGroupIdentifier.Value = SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.Identifier.ToString();
        uxLabel_CIAutoCreateRepGroup.Text = SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.Name;

        if (!SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.IsNew)
        {
            SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.LoadSpan.Type.Relationships.Label.Load = true;
            SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.LoadSpan.Type.Relationships.OppositeLabel.Load = true;

            uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Clear();
            // Same build, selection and fallback as the customer group list, for rep groups.
            foreach (ConfigurationItemRelationship relationship in SysConfig.Agent.ConfigurationItemAutoCreateRepGroupTemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
            foundListItem = uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.FindByValue(string.Format("{0}:{1}", SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.Identifier.ToString(), SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationshipIsParent ? "1" : "0"));

            if (foundListItem != null)
            {
                foundListItem.Selected = true;
            }
            else if (SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationshipIsParent)
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.Label, SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.OppositeLabel), SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.Identifier.ToString() + ":1");

                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
            else
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.OppositeLabel, SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.Label), SysConfig.Agent.ConfigurationItemAutoCreateRepGroupRelationship.Identifier.ToString() + ":0");

                uxDropDownList_CIAutoCreateRepGroupRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
        }
        
        // Group sync follows the auto-create pattern: its start time is set only when its
        // threshold is found in the list.
        uxToggleButton_CIGroupSyncAgent.On = SysConfig.Agent.ConfigurationItemGroupSyncEnabled;
        foundListItem = uxDropDownList_CIGroupSyncOptions.Items.FindByValue(SysConfig.Agent.ConfigurationItemGroupSyncThreshold.ToString());
        if (foundListItem != null)
        {
            foundListItem.Selected = true;
            uxDropDownList_CIGroupSyncStartTime.Items.FindByValue(SysConfig.Agent.ConfigurationItemGroupSyncStartTime.ToString()).Selected = true;
        }

        // Customer group sync is on when its template is saved; unlike auto-create it does not
        // depend on another slot.
        uxToggleButton_CISyncCustomerGroups.On = !SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.IsNew;
        uxHiddenField_CISyncCustomerGroupsTemplateIdentifier.Value = SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.Identifier.ToString();
        uxLabel_CiSyncCustomerTemplate.Text = SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.Name;

        if (!SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.IsNew)
        {
            SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.LoadSpan.Type.Relationships.Label.Load = true;
            SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.LoadSpan.Type.Relationships.OppositeLabel.Load = true;

            uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in SysConfig.Agent.ConfigurationItemGroupSyncCustomerTemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
            // Same selection and fallback as the auto-create relationship lists.
            foundListItem = uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.FindByValue(string.Format("{0}:{1}", SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.Identifier.ToString(), SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationshipIsParent ? "1" : "0"));

            if (foundListItem != null)
            {
                foundListItem.Selected = true;
            }
            else if (SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationshipIsParent)
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.Label, SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.OppositeLabel), SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.Identifier.ToString() + ":1");

                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
            else
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.OppositeLabel, SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.Label), SysConfig.Agent.ConfigurationItemGroupSyncCustomerRelationship.Identifier.ToString() + ":0");

                uxDropDownList_CISyncCustomerGroupsRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
        }

        // Rep group sync is handled like customer group sync.
        uxToggleButton_CISyncRepGroups.On = !SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.IsNew;
        uxHiddenField_CISyncRepGroupsTemplateIdentifier.Value = SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.Identifier.ToString();
        uxLabel_CiSyncRepTemplate.Text = SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.Name;

        if (!SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.IsNew)
        {
            SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.LoadSpan.Type.Relationships.Label.Load = true;
            SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.LoadSpan.Type.Relationships.OppositeLabel.Load = true;

            uxDropDownList_CISyncRepGroupsRelationshipType.Items.Clear();
            foreach (ConfigurationItemRelationship relationship in SysConfig.Agent.ConfigurationItemGroupSyncRepTemplate.Type.Relationships)
            {
                string firstThirdLabel = string.Format("{0} - {1}", relationship.Label, relationship.OppositeLabel);
                string firstThirdValue = string.Format("{0}:1", relationship.Identifier);
                string firstSecondLabel = string.Format("{0} - {1}", relationship.OppositeLabel, relationship.Label);
                string firstSecondValue = string.Format("{0}:0", relationship.Identifier);

                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(new ListItem(firstSecondLabel, firstSecondValue));
                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(new ListItem(firstThirdLabel, firstThirdValue));
            }
            // Same selection and fallback as the auto-create relationship lists.
            foundListItem = uxDropDownList_CISyncRepGroupsRelationshipType.Items.FindByValue(string.Format("{0}:{1}", SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.Identifier.ToString(), SysConfig.Agent.ConfigurationItemGroupSyncRepRelationshipIsParent ? "1" : "0"));

            if (foundListItem != null)
            {
                foundListItem.Selected = true;
            }
            else if (SysConfig.Agent.ConfigurationItemGroupSyncRepRelationshipIsParent)
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.Label, SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.OppositeLabel), SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.Identifier.ToString() + ":1");

                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
            else
            {
                foundListItem = new ListItem(string.Format("{0} - {1}", SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.OppositeLabel, SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.Label), SysConfig.Agent.ConfigurationItemGroupSyncRepRelationship.Identifier.ToString() + ":0");

                uxDropDownList_CISyncRepGroupsRelationshipType.Items.Add(foundListItem);
                foundListItem.Selected = true;
            }
        }

        #endregion
    }

    /// <summary>
    /// Saves this instance.
    /// </summary>
    private void Save()
    {
        // 0 is stored as the template identifier when the auto-create toggle is off or the hidden
        // field does not parse.
        int defaultConfigTemplateID = 0;
        
        if (uxToggleButton_AssetAutoCreateAgent.On)
        {
            try
            {
                defaultConfigTemplateID = int.Parse(uxHiddenField_AutoAssetCreateTemplateID.Value);

            }
            catch { //do not do anything just take the 0 
            }
        }
      
        // Each interval is read as text and converted by the same rule: blank or whitespace gives
        // 0, and a numeric string gives its value ("60" gives 60). Anything Convert.ToInt32
        // rejects, such as "abc" or a number above Int32.MaxValue, also gives 0, because the empty
        // catch swallows FormatException and OverflowException.
        string selectedNotify = uxDropDownList_NotifyInterval.SelectedItem.Value;
        int newNotify = 0;
        if (selectedNotify.Trim().Length > 0)
        {
            try
            {
                newNotify = Convert.ToInt32(selectedNotify);
            }
            catch
            {
            }
        }

        string selectedSla = uxDropDownList_SLAInterval.SelectedItem.Value;
        int newSla = 0;
        if (selectedSla.Trim().Length > 0)
        {
            try
            {
                newSla = Convert.ToInt32(selectedSla);
            }
            catch
            {
            }
        }

        string selectedEmailProcessor = uxDropDownList_EmailProcessingInterval.SelectedItem.Value;
        int emailProcessor = 0;
        if (selectedEmailProcessor.Trim().Length > 0)
        {
            try
            {
                emailProcessor = Convert.ToInt32(selectedEmailProcessor);
            }
            catch
            {
            }
        }

        string selectedSurveyAgentInterval = uxDropDownList_SurveyAgentInterval.SelectedItem.Value;
        int newSurveyThreshold = 0;
        if (selectedSurveyAgentInterval.Trim().Length > 0)
        {
            try
            {
                newSurveyThreshold = Convert.ToInt32(selectedSurveyAgentInterval);
            }
            catch
            {
            }
        }

        string selectedAlertInterval = uxDropDownList_AlertAgentInterval.SelectedItem.Value;
        int newAlertThreshold = 0;
        if (selectedAlertInterval.Trim().Length > 0)
        {
            try
            {
                newAlertThreshold = Convert.ToInt32(selectedAlertInterval);
            }
            catch
            {
            }
        }

        string selectedServiceContractInterval = uxDropDownList_ServiceContractAgentInterval.SelectedItem.Value;
        int newServiceContractThreshold = 0;
        if (selectedServiceContractInterval.Trim().Length > 0)
        {
            try
            {
                newServiceContractThreshold = Convert.ToInt32(selectedServiceContractInterval);
            }
            catch
            {
            }
        }

        int newApprovalReminderThreshold = 0;
        // TryParse sets the out value to 0 on failure, the same blank-or-invalid-gives-0 result as
        // the other intervals.
        int.TryParse(this.uxDropDownList_ApprovalReminderAgentInterval.SelectedItem.Value, out newApprovalReminderThreshold);

        #region Directory Integration

        // Directory sync intervals use the same conversion even when their sync type is off.
        string selectedNabSyncInterval = uxDropDownList_NabSyncInterval.SelectedItem.Value;
        int newNabSyncThreshold = 0;
        if (selectedNabSyncInterval.Trim().Length > 0)
        {
            try
            {
                newNabSyncThreshold = Convert.ToInt32(selectedNabSyncInterval);
            }
            catch
            {
            }
        }

        string selectedCrmSyncInterval = uxDropDownList_CRMSyncInterval.SelectedItem.Value;
        int newCrmSyncThreshold = 0;
        if (selectedCrmSyncInterval.Trim().Length > 0)
        {
            try
            {
                newCrmSyncThreshold = Convert.ToInt32(selectedCrmSyncInterval);
            }
            catch
            {
            }
        }

        string selectedRdbSyncInterval = uxDropDownList_RDBSyncInterval.SelectedItem.Value;
        int newRdbSyncThreshold = 0;
        if (selectedRdbSyncInterval.Trim().Length > 0)
        {
            try
            {
                newRdbSyncThreshold = Convert.ToInt32(selectedRdbSyncInterval);
            }
            catch
            {
            }
        }

        #endregion Directory Integration

        string selectedScheduleInterval = uxDropDownList_Scheduling.SelectedItem.Value;
        int newScheduleThreshold = 0;
        if (selectedScheduleInterval.Trim().Length > 0)
        {
            try
            {
                newScheduleThreshold = Convert.ToInt32(selectedScheduleInterval);
            }
            catch
            {
            }
        }

        string selectedChangeScheduleInterval = uxDropDownList_ChangeScheduling.SelectedItem.Value;
        int newChangeScheduleThreshold = 0;
        if (selectedChangeScheduleInterval.Trim().Length > 0)
        {
            try
            {
                newChangeScheduleThreshold = Convert.ToInt32(selectedChangeScheduleInterval);
            }
            catch
            {
            }
        }

        // A new AgentConfigData is filled from the controls and sent in one save call; this method
        // sets nothing beyond what it assigns below.
        AgentConfigData agentConfig = new AgentConfigData();
        // The config proxy is disposed in the finally around the save call.
        ConfigProxyService configService = new ConfigProxyService();

        #region LoadValues

        agentConfig.NotifyThreshold = newNotify;

        agentConfig.SlaThreshold = newSla;

        agentConfig.EmailProcessingThreshold = emailProcessor;

        agentConfig.AssetRemindersEnabled = uxToggleButton_AssetRemidersAgent.On;
        // Start times are taken as the selected item's value text; lists hidden with display:none
        // by Page_Load still post a selection.
        agentConfig.AssetRemindersStartTime = uxDropDownList_AssetReminders.SelectedItem.Value;

        agentConfig.AssetItemInventoryAgentEnabled = uxToggleButton_AssetItemInventoryAgent.On;
        agentConfig.AssetItemInventoryAgentStartTime = uxDropDownList_AssetItemInventory.SelectedItem.Value;

        agentConfig.LicenseManagementEnabled = uxToggleButton_LicenseManagementAgent.On;
        agentConfig.LicenseManagementStartTime = uxDropDownList_TimeToRunLicenseManagementAgent.SelectedItem.Value;

        agentConfig.IncidentFollowupRemindersEnabled = uxToggleButton_FollowupReminderEnabled.On;
        agentConfig.IncidentFollowupRemindersStartTime = uxDropDownList_FollowupReminder.SelectedItem.Value;

        agentConfig.AutoAssetCreateAgentEnabled = uxToggleButton_AssetAutoCreateAgent.On;
        agentConfig.AutoAssetCreateTemplateID = defaultConfigTemplateID;

        agentConfig.AssetInvetoryScanAgentEnabled = uxToggleButton_AssetInventoryScanAgent.On;

        agentConfig.SurveyThreshold = newSurveyThreshold;
        agentConfig.SurveyStartTime = uxDropDownList_SurveyAgentStartTime.SelectedItem.Value;

        agentConfig.AlertThreshold = newAlertThreshold;
        agentConfig.AlertStartTime = uxDropDownList_AlertAgentStartTime.SelectedItem.Value;

        agentConfig.ServiceContractThreshold = newServiceContractThreshold;
        agentConfig.ServiceContractStartTime = uxDropDownList_ServiceContractAgentStartTime.SelectedItem.Value;
        agentConfig.ApprovalReminderThreshold = newApprovalReminderThreshold;
        agentConfig.ApprovalReminderStartTime = uxDropDownList_ApprovalReminderAgentStartTime.SelectedItem.Value;
        agentConfig.ApprovalReminderAgentEnabled = this.uxToggleButton_ApprovalReminderAgentEanbled.On;

        agentConfig.NabSyncThreshold = newNabSyncThreshold;
        agentConfig.NabSyncStartTime = uxDropDownList_NabSyncStartTime.SelectedItem.Value;

        agentConfig.CRMSyncThreshold = newCrmSyncThreshold;
        agentConfig.CRMSyncStartTime = uxDropDownList_CRMSyncStartTime.SelectedItem.Value;

        agentConfig.RDBSyncThreshold = newRdbSyncThreshold;
        agentConfig.RDBSyncStartTime = uxDropDownList_RDBSyncStartTime.SelectedItem.Value;

        agentConfig.IncidentArchiverEnabled = uxToggleButton_ArchiveAgent.On;
        agentConfig.SchedulingThreshold = newScheduleThreshold;
        agentConfig.ChangeSchedulingThreshold = newChangeScheduleThreshold;

        agentConfig.AutoAssetCreatePopulateSerialNumber = uxToggleButton_PopulateSerialNumber.On;


        // If the days text does not parse, this method sets no value for the property and shows no
        // message.
        try
        {
            agentConfig.ElapsedDaysForArchivingIncidents = int.Parse(uxTextBox_NumberOfDaysElapsed.Value);
        }
        catch
        {
        }

        agentConfig.archiveIncidentAgentStartTime = uxDropDownList_ArchiveAgentTime.SelectedItem.Value;

        // Each selected status is loaded by identifier with IncidentStatusService.Get, one call
        // per selected item; with nothing selected, no statuses are added.
        foreach (ListItem item in uxListBox_StatusesToArchive.Items)
        {
            if (item.Selected)
            {
                agentConfig.IncidentStatusesToArchive.Add(IncidentStatusService.Get(int.Parse(item.Value), new IncidentStatusLoadSpan(false)));
            }
        }

        agentConfig.DbMaintenanceStartTime = uxDropDownList_DBMaintenance.SelectedItem.Value;
        #endregion 

        #region Configuration Item Agent Settings

        agentConfig.ConfigurationItemRemindersEnabled = uxToggleButton_CIReminderAgent.On;
        agentConfig.ConfigurationItemRemindersStartTime = uxDropDownList_CIReminderAgentTimeToRun.SelectedItem.Value;


        agentConfig.ConfigruationItemAutoCreateAgentEnabled = uxToggleButton_CIAutoCreateAgent.On;
        // int.Parse throws FormatException for a non-numeric value, and Save then stops before
        // anything is stored.
        agentConfig.ConfigurationItemAutoCreateThreshold = int.Parse(uxDropDown_ConfigurationItemAutoCreateOptions.SelectedValue);
        agentConfig.ConfigurationItemAutoCreateStartTime = uxDropDown_ConfigurationItemAutoCreateStartTime.SelectedItem.Value;

        // A template slot that is on stores a ConfigurationItem carrying only the posted
        // identifier; one that is off stores an empty ConfigurationItem. Retrieve later turns a
        // toggle on only when its saved template is not IsNew.
        if (uxToggleButton_CIAutoCreateAssets.On)
        {
            agentConfig.ConfigurationItemAutoCreateAssetTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateAssetIdentifier.Value));
        }
        else
        {
            agentConfig.ConfigurationItemAutoCreateAssetTemplate = new ConfigurationItem();
        }
        
        // The customer group slot depends on the customer toggle: with customers off, both
        // templates and the group relationship are reset whatever the group toggle shows.
        if (uxToggleButton_CIAutoCreateCustomers.On)
        {
            agentConfig.ConfigurationItemAutoCreateCustomerTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCustomerIdentifier.Value));

            if (uxToggleButton_CIAutoCreateCustomerGroups.On)
            {
                agentConfig.ConfigurationItemAutoCreateCustomerGroupTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCustomerGroupIdentifier.Value));

                // The selected value "id:flag" is split on ':'. "7:1" stores relationship 7 with
                // IsParent true, and "7:0" stores the same relationship with IsParent false.
                string[] relationshipInfo = uxDropDownList_CIAutoCreateCustomerGroupRelationshipType.SelectedValue.Split(':');
                agentConfig.ConfigurationItemAutoCreateCustomerGroupRelationship = new ConfigurationItemRelationship(int.Parse(relationshipInfo[0]));
                agentConfig.ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent = relationshipInfo[1] == "1";
            }
            else 
            {
                agentConfig.ConfigurationItemAutoCreateCustomerGroupTemplate = new ConfigurationItem();
                agentConfig.ConfigurationItemAutoCreateCustomerGroupRelationship = new ConfigurationItemRelationship();
            }
        }
        else
        {
            agentConfig.ConfigurationItemAutoCreateCustomerTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemAutoCreateCustomerGroupTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemAutoCreateCustomerGroupRelationship = new ConfigurationItemRelationship();
        }
        
        if (uxToggleButton_CIAutoCreateCompanies.On)
        {
            agentConfig.ConfigurationItemAutoCreateCompanyTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateCompanyIdentifier.Value));
        }
        else
        {
            agentConfig.ConfigurationItemAutoCreateCompanyTemplate = new ConfigurationItem();
        }
        
        // The rep and rep group slots follow the same nesting as customers and customer groups.
        if (uxToggleButton_CIAutoCreateReps.On)
        {
            agentConfig.ConfigurationItemAutoCreateRepTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateRepIdentifier.Value));

            if (uxToggleButton_CIAutoCreateRepGroups.On)
            {
                agentConfig.ConfigurationItemAutoCreateRepGroupTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CIAutoCreateRepGroupIdentifier.Value));

                string[] relationshipInfo = uxDropDownList_CIAutoCreateRepGroupRelationshipType.SelectedValue.Split(':');
                agentConfig.ConfigurationItemAutoCreateRepGroupRelationship = new ConfigurationItemRelationship(int.Parse(relationshipInfo[0]));
                agentConfig.ConfigurationItemAutoCreateRepGroupRelationshipIsParent = relationshipInfo[1] == "1";
            }
            else
            {
                agentConfig.ConfigurationItemAutoCreateRepGroupTemplate = new ConfigurationItem();
                agentConfig.ConfigurationItemAutoCreateRepGroupRelationship = new ConfigurationItemRelationship();
            }
        }
        else
        {
            agentConfig.ConfigurationItemAutoCreateRepTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemAutoCreateRepGroupTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemAutoCreateRepGroupRelationship = new ConfigurationItemRelationship();
        }
        agentConfig.ConfigruationItemGroupSyncAgentEnabled = uxToggleButton_CIGroupSyncAgent.On;
        // int.Parse here throws for a non-numeric value, as with the auto-create threshold.
        agentConfig.ConfigurationItemGroupSyncThreshold = int.Parse(uxDropDownList_CIGroupSyncOptions.SelectedValue);
        agentConfig.ConfigurationItemGroupSyncStartTime = uxDropDownList_CIGroupSyncStartTime.SelectedItem.Value;

        // Group sync slots stand alone: with its toggle on, each one stores its template plus the
        // relationship and direction parsed from its drop-down.
        if (uxToggleButton_CISyncCustomerGroups.On)
        {
            agentConfig.ConfigurationItemGroupSyncCustomerTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CISyncCustomerGroupsTemplateIdentifier.Value));

            string[] relationshipInfo = uxDropDownList_CISyncCustomerGroupsRelationshipType.SelectedValue.Split(':');
            agentConfig.ConfigurationItemGroupSyncCustomerRelationship = new ConfigurationItemRelationship(int.Parse(relationshipInfo[0]));
            agentConfig.ConfigurationItemGroupSyncCustomerRelationshipIsParent = relationshipInfo[1] == "1";
        }
        else
        {
            agentConfig.ConfigurationItemGroupSyncCustomerTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemGroupSyncCustomerRelationship = new ConfigurationItemRelationship();
            agentConfig.ConfigurationItemGroupSyncCustomerRelationship = new ConfigurationItemRelationship();
        }

        if (uxToggleButton_CISyncRepGroups.On)
        {
            agentConfig.ConfigurationItemGroupSyncRepTemplate = new ConfigurationItem(int.Parse(uxHiddenField_CISyncRepGroupsTemplateIdentifier.Value));

            string[] relationshipInfo = uxDropDownList_CISyncRepGroupsRelationshipType.SelectedValue.Split(':');
            agentConfig.ConfigurationItemGroupSyncRepRelationship = new ConfigurationItemRelationship(int.Parse(relationshipInfo[0]));
            agentConfig.ConfigurationItemGroupSyncRepRelationshipIsParent = relationshipInfo[1] == "1";
        }
        else
        {
            agentConfig.ConfigurationItemGroupSyncRepTemplate = new ConfigurationItem();
            agentConfig.ConfigurationItemGroupSyncRepRelationship = new ConfigurationItemRelationship();
            agentConfig.ConfigurationItemGroupSyncRepRelationship = new ConfigurationItemRelationship();
        }

        // The session map is copied into a new dictionary whose keys and values carry only
        // identifiers, keeping only entries whose template is not IsNew, so cleared or unmapped
        // asset types are not saved. If the session copy has expired, the property redirects and
        // nothing is saved.
        agentConfig.AssetTypeCITemplateMappings = new Dictionary<AssetType, ConfigurationItem>();
        foreach (KeyValuePair<AssetType, ConfigurationItem> kvp in AssetTypeCITemplateMappings)
        {
            if (!kvp.Value.IsNew)
            {
                agentConfig.AssetTypeCITemplateMappings.Add(new AssetType(kvp.Key.Identifier), new ConfigurationItem(kvp.Value.Identifier));
            }
        }

        #endregion

        #region SaveConfiguration

        try
        {
            // Stores all agent settings in one call. An exception here skips the refresh, the
            // hidden-field updates and the confirmation, and propagates after the finally has
            // disposed the proxy.
            configService.SaveAgentConfigSettings(agentConfig);

            // Refresh reloads SysConfig, so the hidden fields below and later manual runs that
            // read SysConfig.Agent see the new values.
            SysConfig.Refresh();

            #region ReferenceSaveData

            // Capture this during a save and reset it - the global config only initializes when the 
            // app first loads - these values are used to support config changes immediately on the page
            // and after posting

            uxHiddenField_InitialArchiveEnabledValue.Value = SysConfig.Agent.IncidentArchivingEnabled.ToString();
            uxHiddenField_NumberOfDaysElapsed.Value = SysConfig.Agent.ElapsedDaysForArchivingIncidents.ToString();

            StringBuilder statusNames = new StringBuilder();

            foreach (IncidentStatus status in SysConfig.Agent.IncidentStatusesToArchive)
            {
                // Same "label, " list format as in Retrieve.
                statusNames.AppendFormat("{0}, ", status.Label);
            }

            uxHiddenField_StatusesToArchive.Value = statusNames.ToString();
            #endregion
            // The confirmation appears only after both the save and the refresh have succeeded.
            DisplayMessage("Your configuration changes have been saved and will take effect immediately.",
                           "confirmSubmitJS");
        }
        finally
        {
            configService.Dispose();
        }

        #endregion Save Configuration
    }
    #endregion
}
}
