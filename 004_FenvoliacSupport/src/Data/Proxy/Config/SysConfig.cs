/*
 * Holds the application's settings in process-wide static objects and fills them from a
 * configuration service. Either Initialize overload reads a configuration source, asks
 * ConfigProxyService whether the required databases exist and match, initializes the license, and
 * then copies the first row of the options DataSet into the Agent, Asset, Global, Knowledge,
 * Incident, Directory and Survey objects. The Problem, Change, Purchasing and ServiceContract
 * objects are instead replaced by records fetched from their own services. Refresh repeats the
 * check and the load, and it is allowed only after an Initialize has succeeded. The ReadValue
 * overloads turn each nullable column value into a typed setting and fall back to a supplied
 * default when the value is null, DBNull or cannot be converted.
 */
using System;
using System.Data;
using System.Configuration;
using System.ServiceModel;
using System.Linq;
using System.Text;
using System.IO;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
    /// <summary>
    /// Every member is static, so all callers in the process share one set of settings. There is no
    /// locking in this class, and each assignment made during a reload replaces its field as soon
    /// as it runs.
    /// </summary>
    public class SysConfig
    {


        /// <summary>
        /// These section objects are created when the class is first used.
        /// LoadConfigurationSettings changes Agent, Asset, Global, Knowledge, Incident, Directory
        /// and Survey in place, so a reference taken earlier sees reloaded values. Until a load
        /// succeeds, they hold whatever their constructors set.
        /// </summary>
        public static AgentConfig Agent = new AgentConfig();
        public static AssetConfig Asset = new AssetConfig();
        public static IncidentConfig Incident = new IncidentConfig();
        public static GlobalConfig Global = new GlobalConfig();
        public static KnowledgeConfig Knowledge = new KnowledgeConfig();
        public static DirectoryConfig Directory = new DirectoryConfig();
        public static SpellCheckingConfig SpellChecking = new SpellCheckingConfig();
        public static SurveyConfig Survey = new SurveyConfig();
        /// <summary>
        /// Unlike the objects above, each load reassigns Problem, Change, Purchasing and
        /// ServiceContract to new instances. A reference captured before a Refresh therefore keeps
        /// pointing at the old instance and its old values.
        /// </summary>
        public static ProblemConfiguration Problem = new ProblemConfiguration();
        public static ChangeConfiguration Change = new ChangeConfiguration();
        public static PurchasingConfiguration Purchasing = new PurchasingConfiguration();
        public static ServiceContractConfiguration ServiceContract = new ServiceContractConfiguration();

        /// <summary>
        /// Holds the result of the last environment check as a set of flags. ValidateEnvironment
        /// stores the proxy's answer here, which is None when nothing is wrong. The path-based
        /// Initialize and Refresh overwrite it with Unknown when they fail; the parameterless
        /// Initialize leaves whatever the check stored.
        /// </summary>
        public static ApplicationStateError applicationState = ApplicationStateError.None;
        /// <summary>
        /// The parameterless Initialize calls License.Initialize() with no argument, and the path
        /// overload passes a license file path. Refresh never touches the license.
        /// </summary>
        public static LicenseProvider License = new LicenseProvider();

        /// <summary>
        /// Set only by the two Initialize overloads, and only after every one of their steps has
        /// succeeded. Nothing here sets it back to false, so a later Refresh that fails leaves it
        /// true.
        /// </summary>
        private static bool _isInitalized = false;
        public static bool IsInitalized
        {
            get { return _isInitalized; }
            private set { _isInitalized = value; }
        }


        /// <summary>
        /// Initializes from the application's own configuration file. The steps run in this order,
        /// and any failure stops the ones after it: read the configuration section, check the
        /// environment, initialize the license, load the settings. Every exception is wrapped in a
        /// new FenvoliaException whose code is ApplicationError, including the FenvoliaException
        /// thrown by ValidateEnvironment. Callers therefore catch one type and find the real cause
        /// in InnerException.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // The returned section is discarded. The call makes the configuration system read
                // and parse the section, so a malformed section throws here, before any database
                // is contacted. A section that is simply absent returns null and does not stop the
                // later steps.
                ConfigurationManager.GetSection("cSupportData");

                // The check runs before the license and the load. A missing or mismatched database
                // therefore stops setup with a message that lists every problem the service
                // reported.
                ValidateEnvironment();

                License.Initialize();
                LoadConfigurationSettings();

                // Reached only when all the steps above returned normally.
                IsInitalized = true;
            }
            catch (Exception ex)
            {
                // Unlike the path overload, this handler leaves applicationState unchanged. If the
                // check ran, the field still holds the flags it stored.
                throw new FenvoliaException("SysConfig failed to initialize configuration settings.", ex) { ExceptionCode = ExceptionCodes.ApplicationError };
            }
        }


        /// <summary>
        /// Initializes from a configuration file named by its path. The file is loaded through
        /// WebConfigProxyService, and the license file is looked for in a bin folder beside it. In
        /// this overload the license is initialized before the environment check, which is the
        /// reverse of the parameterless overload.
        /// </summary>
        public static void Initialize(string webConfigFilePath)
        {
            try
            {
                WebConfigProxyService.Load(webConfigFilePath);
                // The license path is derived from the configuration path. The whole string is
                // lowercased, so Web.config or WEB.CONFIG matches the case-sensitive Replace;
                // every occurrence of web.config is removed; then bin\license.lic is appended. For
                // example, C:\Sites\Help\Web.config becomes c:\sites\help\ and then
                // c:\sites\help\bin\license.lic. A file with another name, such as
                // settings.config, stays in the path and is treated as a folder. A null path
                // throws here at the latest and is wrapped below.
                License.Initialize(Path.Combine(webConfigFilePath.ToLower().Replace("web.config", ""), @"bin\license.lic"));

                ValidateEnvironment();
                LoadConfigurationSettings();

                IsInitalized = true;
            }
            catch (Exception ex)
            {
                // This overwrites any more detailed flags that ValidateEnvironment stored, so
                // after a failure here the state reads only Unknown.
                applicationState = ApplicationStateError.Unknown;
                throw new FenvoliaException("Configuration settings failed to initialize. See the Windows c.Support Event log for details.", ex) { ExceptionCode = ExceptionCodes.ApplicationError };
            }
        }


        /// <summary>
        /// Reloads the settings after a successful Initialize. It repeats the environment check and
        /// the settings load, but not the license step or the configuration-file step. If called
        /// before initialization, it throws a FenvoliaException built from the message alone and
        /// leaves applicationState unchanged.
        /// </summary>
        public static void Refresh()
        {
            if (IsInitalized)
            {
                try
                {
                    ValidateEnvironment();
                    // The load assigns fields one after another. A failure partway through leaves
                    // the earlier sections updated and the later ones as they were before the
                    // refresh.
                    LoadConfigurationSettings();
                }
                catch (Exception ex)
                {
                    applicationState = ApplicationStateError.Unknown;
                    throw new FenvoliaException("SysConfig failed to refresh configuration settings.", ex) { ExceptionCode = ExceptionCodes.ApplicationError };
                }
            }
            else
            {
                throw new FenvoliaException("SysConfig must be initialized before it can be refreshed.");
            }
        }


        /// <summary>
        /// Asks the configuration service whether the environment is usable and turns every
        /// reported flag into readable text. The proxy is created and disposed inside the using
        /// block, before its answer is examined.
        /// </summary>
        private static void ValidateEnvironment()
        {
            using (ConfigProxyService proxy = new ConfigProxyService())
            {
                // The answer is stored even when it is None, and it is stored before any exception
                // is thrown, so the public field can be inspected after a failure.
                applicationState = proxy.IsValidEnvironment();
            }

            // Any value other than None causes an exception, even a value whose flags match none
            // of the tests below. In that case the message holds only the fixed opening text.
            if (applicationState != ApplicationStateError.None)
            {
                StringBuilder stateError = new StringBuilder("The c.Support application cannot function because: ");

                // Each test checks one flag with a bitwise and. When several problems are reported
                // together, all of them appear, in the order of these tests, each followed by a
                // comma and a space.
                if ((applicationState & ApplicationStateError.AssetDatabaseNotFound) > 0) { stateError.Append("The cAsset database is missing, "); }
                if ((applicationState & ApplicationStateError.SupportDatabaseNotFound) > 0) { stateError.Append("The cSupport database is missing, "); }
                if ((applicationState & ApplicationStateError.SupportArchiveDatabaseNotFound) > 0) { stateError.Append("The cSupport_Archive database is missing, "); }
                if ((applicationState & ApplicationStateError.SurveyDatabaseNotFound) > 0) { stateError.Append("The cSurvey database is missing, "); }
                if ((applicationState & ApplicationStateError.WorkflowDatabaseNotFound) > 0) { stateError.Append("The cSupport_Workflow database is missing, "); }
                if ((applicationState & ApplicationStateError.ReportingDatabaseNotFound) > 0) { stateError.Append("The cSupportReporting database is missing, "); }
                if ((applicationState & ApplicationStateError.AssetDatabaseVersionMismatch) > 0) { stateError.Append("The version of the cAsset database does not match the version of the c.Support DLLs, "); }
                if ((applicationState & ApplicationStateError.SupportDatabaseVersionMismatch) > 0) { stateError.Append("The version of the cSupport database does not match the version of the c.Support DLLs, "); }
                if ((applicationState & ApplicationStateError.SupportArchiveDatabaseVersionMismatch) > 0) { stateError.Append("The version of the cSupport_Archive database does not match the version of the c.Support DLLs, "); }
                if ((applicationState & ApplicationStateError.SurveyDatabaseVersionMismatch) > 0) { stateError.Append("The version of the cSurvey database does not match the version of the c.Support DLLs, "); }

                // The trailing comma and space of the last phrase are trimmed off and a period is
                // added. For example, with the asset database missing and the survey database
                // mismatched, the message lists the asset phrase, a comma, the survey version
                // phrase and then the period.
                throw new FenvoliaException(String.Format("{0}.", stateError.ToString().TrimEnd(',', ' ')), ExceptionCodes.ApplicationError);
            }
        }


        /// <summary>
        /// Copies settings from the service into the static sections. Only the first row of the
        /// first table is read. With no table, or no rows in it, nothing is assigned and every
        /// section keeps its current values. Some settings come from other services rather than
        /// from the row. Any exception stops the remaining assignments and keeps those already
        /// made; this covers the proxy, a missing column and a service call. The exception is
        /// wrapped with ApplicationError.
        /// </summary>
        private static void LoadConfigurationSettings()
        {
            try
            {
                DataSet ds;

                // The proxy is disposed as soon as the DataSet has been fetched, before any row is
                // read.
                using (ConfigProxyService proxy = new ConfigProxyService())
                {
                    ds = proxy.GetConfigOptions();
                }

                // Both counts are checked, so Rows[0] is never indexed on an empty table.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Each column is looked up by name on this row. If the table lacks a name, the
                    // DataRow indexer throws an ArgumentException before ReadValue is even called,
                    // so its empty catch cannot absorb it and the whole load stops.
                    DataRow dr = ds.Tables[0].Rows[0];

                    // Global settings
                    Asset.enabled = ReadValue(dr["ASSET_ENABLED"], false);
                    // The ReadValue overload is chosen by the type of the default argument, so
                    // these integer literals select the int version. A DBNull column yields the
                    // literal itself, for example 15 here.
                    Asset.inventoryScanMaxHistory = ReadValue(dr["ASSET_INVENTORY_SCAN_MAX_HISTORY"], 15);
                    Asset.inventoryScanLogDaysToAutoPurge = ReadValue(dr["ASSET_INVENTORY_SCAN_LOG_MAX_AGE"], 30);
                    Global.TechClientURL = ReadValue(dr["TECH_CLIENT_URL"], "");
                    Global.mobileDesktopURL = ReadValue(dr["MOBILE_CLIENT_URL"], "");
                    Global.userClientURL = ReadValue(dr["USER_CLIENT_URL"], "");
                    Global.surveyClientURL = ReadValue(dr["SURVEY_CLIENT_URL"], String.Empty);
                    Global.DefaultOutboundEmailAccount.OutboundReplyToAddress = ReadValue(dr["EMAIL_REPLY_TO_ADDRESS"], "");
                    Global.DefaultOutboundEmailAccount.OutboundMailServer = ReadValue(dr["OUTBOUND_MAIL_SERVER"], "");
                    Global.DefaultOutboundEmailAccount.OutboundUsername = ReadValue(dr["OUTBOUND_MAIL_USER_NAME"], "");
                    Global.DefaultOutboundEmailAccount.OutboundPassword = ReadValue(dr["OUTBOUND_MAIL_PASSWORD"], "");
                    // This value is derived rather than read. When the stored server name is
                    // empty, local SMTP is switched on; this includes a null or DBNull column,
                    // which ReadValue has already turned into the empty default. Any non-empty
                    // name, even one made only of spaces, switches it off. The line must stay
                    // after the server assignment, since it reads the value just stored.
                    Global.DefaultOutboundEmailAccount.OutboundUseLocalSMTP = String.IsNullOrEmpty(Global.DefaultOutboundEmailAccount.OutboundMailServer);
                    Global.DefaultOutboundEmailAccount.OutboundUseSMTPAuthentication = ReadValue(dr["OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION"], false);
                    // Read through the int overload and then cast. A missing value gives 0, and
                    // any integer becomes the enum with no check that it names a defined member.
                    Global.DefaultOutboundEmailAccount.OutboundMailConnectionEncryptionType = (OutboundEmailConnectionEncryptionTypes)ReadValue(dr["OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE"], 0);
                    Global.DefaultOutboundEmailAccount.OutboundPortNumber = ReadValue(dr["OUTBOUND_MAIL_PORT_NUMBER"], 25);
                    Global.loginTimeOut = ReadValue(dr["LOGIN_TIMEOUT"], 20);
                    Global.permissionsEnabled = ReadValue(dr["PERMISSIONS_ENABLED"], false);
                    Global.forceCustomFieldsDatePicker = ReadValue(dr["FORCE_CUST_FIELDS_DATE_PICKER"], false);
                    Global.mobileDesktopEnabled = ReadValue(dr["USE_MOBILE"], false);
                    Global.eudEnabled = ReadValue(dr["USE_EUD"], false);
                    Global.othersToNotifyEnabled = ReadValue(dr["OTN_ENABLED"], false);
                    Global.databaseEventLogDaysToAutoPurge = ReadValue(dr["DATABASE_EVENT_LOG_MAX_AGE"], 15);
                    // One of the few flags that default to true when the column is null.
                    Global.allowImageUploads = ReadValue(dr["ALLOW_IMAGE_UPLOADS"], true);
                    Global.useProblemManagement = ReadValue(dr["USE_PROBLEM_MANAGEMENT"], false);
                    Global.useChangeManagement = ReadValue(dr["USE_CHANGE_MANAGEMENT"], false);
                    Global.usePurchasing = ReadValue(dr["USE_PURCHASING"], false);
                    Global.useSilverlightCharts = ReadValue(dr["USE_SILVERLIGHT_CHARTS"], false);
                    Global.useServiceContracts = ReadValue(dr["USE_SERVICE_CONTRACTS"], false);
                    Global.sqlServerProductVersion = ReadValue(dr["SQL_SERVER_VERSION"], "");
                    Global.sqlServerProductLevel = ReadValue(dr["SQL_SERVER_LEVEL"], "");
                    Global.sqlServerProductEdition = ReadValue(dr["SQL_SERVER_EDITION"], "");
                    Global.SqlServerReportingEnabled = ReadValue(dr["SQL_SERVER_REPORTING_ENABLED"], false);
                    Global.SqlReportServerURL = ReadValue(dr["SQL_REPORT_SERVER_URL"], String.Empty);
                    Global.SqlReportServerRootFolder = ReadValue(dr["SQL_REPORT_SERVER_ROOT_FOLDER"], "c.Support");
                    // Comes from the dashboard service rather than from the row, so it is fetched
                    // again on every load whatever the columns hold.
                    Global.defaultDashboard = NewDashboardService.GetDefaultDashboard();
                    Global.useCMDB = ReadValue(dr["USE_CMDB"], false);
                    Global.useServiceCatalogs = ReadValue(dr["USE_SERVICE_CATALOGS"], false);
                    Global.useMultiLevelCompanies = ReadValue(dr["USE_MULTI_LEVEL_COMPANIES"], false);
                    Global.emailNotificationLoopLimit = ReadValue(dr["EMAIL_NOTIFICATION_LOOP_LIMIT"], 10);
                    // Both category collections are cleared in place on every load, not replaced,
                    // whether or not any category setting changed.
                    Global.LoadedRootCategories.Clear();
                    Global.LoadedCategories.Clear();

                    // Knowledge settings
                    Knowledge.useApproval = ReadValue(dr["USE_KB_APPROVAL"], false);
                    // Text settings in this group fall back to fixed wording, such as the
                    // usefulness question, only when the column is null or DBNull. An empty string
                    // stored in the column is kept as empty.
                    Knowledge.useRightAnswers = ReadValue(dr["USE_RIGHT_ANSWERS"], false);
                    // Selects the RightAnswersSearchOption overload, which parses the column's
                    // text as an integer. A non-numeric value falls back to None.
                    Knowledge.rightAnswersSearchOptions = ReadValue(dr["RIGHT_ANSWERS_SEARCH_OPTIONS"], RightAnswersSearchOption.None);
                    Knowledge.useFeedback = ReadValue(dr["USE_FEEDBACK"], false);
                    Knowledge.useUsefulness = ReadValue(dr["USE_USEFULNESS"], false);
                    Knowledge.usefulnessQuestionText = ReadValue(dr["USEFULNESS_QUESTION_TEXT"], "Was this helpful?");
                    Knowledge.showComments = ReadValue(dr["USEFULNESS_SHOW_COMMENTS"], false);
                    Knowledge.labelCommentsTextbox = ReadValue(dr["USEFULNESS_COMMENTS_LABEL_TEXT"], "Comments");
                    Knowledge.useCustomFields = ReadValue(dr["USE_CUSTOM_FIELDS"], false);
                    Knowledge.customFieldsTabName = ReadValue(dr["CUSTOM_FIELD_TAB_NAME"], "Custom");

                    // Incident settings
                    Incident.Approvals.enabled = ReadValue(dr["APPROVALS_ENABLED"], false);
                    // Both IDs default to 0 when their columns are null.
                    Incident.Assignment.defaultOwnerID = ReadValue(dr["ID_DEF_OWNER"], 0);
                    Incident.Assignment.defaultOwnerGroupID = ReadValue(dr["ID_DEF_OWNER_GROUP"], 0);
                    // The OwnerType overload uses the same text-to-integer parse as the other enum
                    // overloads and defaults to Author.
                    Incident.Assignment.defaultOwnerType = ReadValue(dr["DEF_OWNER_TYPE"], OwnerType.Author);
                    Incident.Categories.depth = ReadValue(dr["CATEGORY_DEPTH"], 3);
                    Incident.Categories.enabled = ReadValue(dr["CATEGORY_ENABLED"], false);
                    Incident.CustomFields.enabled = ReadValue(dr["CUST_FIELDS_ENABLED"], false);
                    Incident.CustomFields.tabName = ReadValue(dr["CUST_FIELDS_TAB_NAME"], "Custom");
                    Incident.CustomFields.inheritCustomFieldValuesOnHierarchies = ReadValue(dr["INHERIT_CUSTOM_FIELD_VALUES_ON_HIERARCHIES"], false);
                    Incident.CustWorkHistory.autoPost = ReadValue(dr["CUST_WH_AUTOPOST"], CustWHPostMethod.Disabled);
                    Incident.CustWorkHistory.enabled = ReadValue(dr["CUST_WH_ENABLED"], false);
                    Incident.Features.defaultIncidentStatusID = ReadValue(dr["ID_DEF_INCIDENT_STATUS"], 0);
                    // The value is read as an int, turned into text and parsed back before the
                    // cast. For an int, this round trip returns the same number: a stored 2 gives
                    // (IncidentPriority)2, and a null gives 1. A value the int overload cannot
                    // convert has already become 1 there, so the parse here does not fail on it.
                    Incident.Features.defaultPriority = (IncidentPriority)Int32.Parse(ReadValue(dr["DEF_PRIORITY"], 1).ToString());
                    // Fetched from ServiceLevelAgreementService with a load span built from true,
                    // independent of the row.
                    Incident.Features.defaultSla = ServiceLevelAgreementService.GetDefaultSla(new ServiceLevelAgreementLoadSpan(true));
                    Incident.Features.autoCustomerPrompt = ReadValue(dr["AUTO_CUST_PROMPT"], false);
                    Incident.Features.customerSLASettingsWin = ReadValue(dr["SLA_WINNER_IS_CUSTOMER"], true);
                    Incident.Features.displayTicketCloseKBPrompt = ReadValue(dr["TICKET_CLOSE_KB_PROMPT_ENABLED"], false);
                    Incident.Features.displayOpenTicketCustPrompt = ReadValue(dr["OPEN_TICKET_CUST_PROMPT_ENABLED"], false);
                    Incident.Features.acknowledgementEnabled = ReadValue(dr["ACKNOWLEDGEMENT_ENABLED"], false);
                    Incident.Features.defaultMappingId = ReadValue(dr["ID_DEFAULT_MAPPING"], 0);
                    Incident.Features.mappingEnabled = ReadValue(dr["MAPPING_ENABLED"], false);
                    Incident.Features.shortDescriptionEnabled = ReadValue(dr["SHORT_DESCRIPTION_ENABLED"], false);
                    Incident.Features.shortDescriptionRequired = ReadValue(dr["SHORT_DESCRIPTION_REQUIRED"], false);
                    Incident.Features.autoAssetPrompt = ReadValue(dr["AUTO_ASSET_PROMPT"], true);
                    Incident.Features.displayAssetsTab = ReadValue(dr["DISPLAY_ASSETS_TAB"], true);
                    Incident.Features.displayScansTab = ReadValue(dr["DISPLAY_SCANS_TAB"], true);
                    Incident.Features.displayConfigurationItemsTab = ReadValue(dr["DISPLAY_CONFIGURATION_ITEMS_TAB"], false);
                    Incident.Followup.days = ReadValue(dr["FOLLOWUP_DAYS"], 1);
                    Incident.Followup.enabled = ReadValue(dr["FOLLOWUP_ENABLED"], false);
                    Incident.Followup.message = ReadValue(dr["FOLLOWUP_MESSAGE"], "");
                    Incident.Routing.GroupBased.enabled = ReadValue(dr["GB_ROUTE_ENABLED"], false);
                    // Each routing style reads its own enabled flag and its own method. The method
                    // falls back to RoutingMethod.None when the column is null or not an integer.
                    Incident.Routing.GroupBased.method = ReadValue(dr["GB_ROUTE_METHOD"], RoutingMethod.None);
                    Incident.Routing.LocationBased.enabled = ReadValue(dr["LB_ROUTE_ENABLED"], false);
                    Incident.Routing.LocationBased.method = ReadValue(dr["LB_ROUTE_METHOD"], RoutingMethod.None);
                    Incident.Routing.NameBased.enabled = ReadValue(dr["NB_ROUTE_ENABLED"], false);
                    Incident.Routing.NameBased.method = ReadValue(dr["NB_ROUTE_METHOD"], RoutingMethod.None);
                    Incident.Routing.LocationBySkillBased.enabled = ReadValue(dr["LBSB_ROUTE_ENABLED"], false);
                    Incident.Routing.LocationBySkillBased.method = ReadValue(dr["LBSB_ROUTE_METHOD"], RoutingMethod.None);
                    Incident.Routing.SkillsBased.enabled = ReadValue(dr["SB_ROUTE_ENABLED"], false);
                    Incident.Routing.SkillsBased.categoryLevel = ReadValue(dr["SB_ROUTE_CAT_LEVEL"], 3);
                    Incident.Routing.SkillsBased.level1Label = ReadValue(dr["SB_ROUTE_SKILL_LBL1"], "Novice");
                    Incident.Routing.SkillsBased.level2Label = ReadValue(dr["SB_ROUTE_SKILL_LBL2"], "Intermediate");
                    Incident.Routing.SkillsBased.level3Label = ReadValue(dr["SB_ROUTE_SKILL_LBL3"], "Advanced");
                    Incident.Routing.SkillsBased.level4Label = ReadValue(dr["SB_ROUTE_SKILL_LBL4"], "Expert");
                    Incident.Routing.SkillsBased.method = ReadValue(dr["SB_ROUTE_METHOD"], RoutingMethod.None);
                    // When their columns are null, the weights default to 20, 15, 10, 5 and 1,
                    // from emergency down to suspended.
                    Incident.Routing.LBWeight.emergency = ReadValue(dr["LB_WEIGHT_EMERGENCY"], 20);
                    Incident.Routing.LBWeight.high = ReadValue(dr["LB_WEIGHT_HIGH"], 15);
                    Incident.Routing.LBWeight.medium = ReadValue(dr["LB_WEIGHT_MED"], 10);
                    Incident.Routing.LBWeight.low = ReadValue(dr["LB_WEIGHT_LOW"], 5);
                    Incident.Routing.LBWeight.suspended = ReadValue(dr["LB_WEIGHT_SUSPEND"], 1);
                    Incident.Routing.commentsForSameAssigneeEnabled = ReadValue(dr["ROUTE_COMMENTS_FOR_SAME_ASSIGNEE_ENABLED"], false);
                    Incident.WorkHistory.postFromCallScripts = ReadValue(dr["WH_POST_CS_ENABLED"], false);
                    Incident.WorkHistory.workHistoryTimeRequired = ReadValue(dr["REP_HISTORY_TIME_REQUIRED"], false);
                    Incident.WorkHistory.repHistoryDialogEnabled = ReadValue(dr["REP_HISTORY_DIALOG_ENABLED"], false);
                    Incident.WorkHistory.saveRouteCommentsToWorkHistory = ReadValue(dr["SAVE_ROUTE_COMMENTS_TO_WORK_HISTORY"], false);
                    Incident.WorkHistory.allowAddWorkHistoryOnClosedIncidents = ReadValue(dr["ADD_WH_ON_CLOSED_INCIDENTS"], false);

                    // A load span built from false, with only Enable switched on, requests just
                    // that one member, and the record with key 1 is fetched. The problem, change,
                    // purchase and service contract numbering records below follow the same
                    // pattern.
                    IncidentCustomNumberConfigLoadSpan customNumberNumberLoadSpan = new IncidentCustomNumberConfigLoadSpan(false);
                    customNumberNumberLoadSpan.Enable.Load = true;
                    Incident.Features.customNumberEnabled = IncidentCustomNumberConfigService.Get(1, customNumberNumberLoadSpan).Enable;

                    // Agent settings
                    Agent.dbMaintenanceStartTime = ReadValue(dr["AGENT_DB_MAINT_START_TIME"], "23:30");
                    // Start times such as 23:30 stay strings here and in the lines below. Nothing
                    // in this class parses or validates them, so a malformed time is stored as
                    // given.
                    Agent.incidentArchivingEnabled = ReadValue(dr["AGENT_INCIDENT_ARCHIVER_ENABLED"], false);
                    Agent.archiveIncidentStartTime = ReadValue(dr["AGENT_ARCHIVE_INCIDENT_START_TIME"], "00:00");
                    Agent.elapsedDaysForArchivingIncidents = ReadValue(dr["AGENT_ARCHIVE_INCIDENT_ELAPSED_DAYS"], 120);
                    Agent.slaThreshold = ReadValue(dr["AGENT_THRESHOLD_SLA"], 0);
                    Agent.notifyThreshold = ReadValue(dr["AGENT_THRESHOLD_NOTIFY"], 0);
                    Agent.notifyExpirationThreshold = ReadValue(dr["INCIDENT_NOTIF_EXPIR_THRESHOLD"], 36);
                    Agent.emailProcessingThreshold = ReadValue(dr["AGENT_THRESHOLD_EMAIL_PROCESS"], 0);
                    Agent.assetRemindersEnabled = ReadValue(dr["AGENT_ASSET_REMINDERS_ENABLED"], false);
                    Agent.assetReminderStartTime = ReadValue(dr["AGENT_ASSET_REMINDERS_START_TIME"], "22:30");
                    Agent.assetItemInventoryAgentEnabled = ReadValue(dr["AGENT_ASSET_ITEM_INVENTORY_AGENT_ENABLED"], false);
                    Agent.assetItemInventoryAgentStartTime = ReadValue(dr["AGENT_ASSET_ITEM_INVENTORY_AGENT_START_TIME"], "22:30");
                    Agent.licenseManagementEnabled = ReadValue(dr["AGENT_LICENSE_MANAGEMENT_ENABLED"], false);
                    Agent.licenseManagementStartTime = ReadValue(dr["AGENT_LICENSE_MANAGEMENT_START_TIME"], "00:30");
                    Agent.incidentFollowupRemindersEnabled = ReadValue(dr["AGENT_FOLLOWUP_REMINDERS_ENABLED"], false);
                    Agent.incidentFollowupReminderStartTime = ReadValue(dr["AGENT_FOLLOWUP_REMINDERS_START_TIME"], "23:00");
                    Agent.autoAssetCreateEnabled = ReadValue(dr["AGENT_AUTO_ASSET_CREATE_ENABLED"], false);
                    Agent.autoAssetCreateTemplateID = ReadValue(dr["AGENT_AUTO_ASSET_CREATE_TEMPLATE_ID"], 0);
                    Agent.autoAssetCreatePopulateSerialNumber = ReadValue(dr["AGENT_AUTO_ASSET_CREATE_POPULATE_SERIAL_NUMBER"], false);
                    Agent.assetInventoryScannerEnabled = ReadValue(dr["AGENT_ASSET_INVENTORY_SCANNER_ENABLED"], false);
                    Agent.nabSyncThreshold = ReadValue(dr["AGENT_THRESHOLD_NAB_SYNC"], 1440);
                    Agent.nabSyncStartTime = ReadValue(dr["AGENT_START_TIME_NAB_SYNC"], "5:30");
                    Agent.crmSyncThreshold = ReadValue(dr["AGENT_THRESHOLD_CRM_SYNC"], 1440);
                    Agent.crmSyncStartTime = ReadValue(dr["AGENT_START_TIME_CRM_SYNC"], "5:30");
                    Agent.rdbSyncThreshold = ReadValue(dr["AGENT_THRESHOLD_RDB_SYNC"], 1440);
                    Agent.rdbSyncStartTime = ReadValue(dr["AGENT_START_TIME_RDB_SYNC"], "5:30");
                    Agent.surveyAgentThreshold = ReadValue(dr["AGENT_SURVEY_THRESHOLD"], 30);
                    Agent.surveyAgentStartTime = ReadValue(dr["AGENT_SURVEY_START_TIME"], "17:00");
                    Agent.alertAgentThreshold = ReadValue(dr["AGENT_ALERT_THRESHOLD"], 30);
                    Agent.alertAgentStartTime = ReadValue(dr["AGENT_ALERT_START_TIME"], "8:00");
                    Agent.serviceContractAgentThreshold = ReadValue(dr["AGENT_SERVICE_CONTRACT_THRESHOLD"], 30);
                    Agent.serviceContractAgentStartTime = ReadValue(dr["AGENT_SERVICE_CONTRACT_START_TIME"], "18:00");
                    Agent.schedulingThreshold = ReadValue(dr["AGENT_THRESHOLD_SCHEDULING"], 0);
                    Agent.changeSchedulingThreshold = ReadValue(dr["AGENT_THRESHOLD_CHANGE_SCHEDULING"], 0);
                    Agent.configurationItemRemindersEnabled = ReadValue(dr["AGENT_CONFIGURATION_ITEM_REMINDERS_ENABLED"], false);
                    Agent.configurationItemReminderStartTime = ReadValue(dr["AGENT_CONFIGURATION_ITEM_REMINDERS_START_TIME"], "22:00");
                    Agent.configurationItemAutoCreateEnabled = ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ENABLED"], false);
                    Agent.configurationItemAutoCreateThreshold = ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_THRESHOLD"], 0);
                    Agent.configurationItemAutoCreateStartTime = ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_START_TIME"], "1:00");
                    Agent.approvalReminderAgentThreshold = ReadValue(dr["AGENT_APPROVAL_REMINDER_THRESHOLD"], 30);
                    Agent.approvalReminderAgentStartTime = ReadValue(dr["AGENT_APPROVAL_REMINDER_START_TIME"], "18:00");
                    Agent.approvalReminderAgentEnabled = ReadValue(dr["APPROVAL_REMINDER_AGENT_ENABLED"], false);

                    // One load span, built from true with five members turned off, is shared by
                    // every ConfigurationItem constructed below, including the group sync
                    // templates. Changing it here changes what all of them load.
                    ConfigurationItemLoadSpan configurationItemLS = new ConfigurationItemLoadSpan(true);
                    configurationItemLS.Name.Load = false;
                    configurationItemLS.Comments.Load = false;
                    configurationItemLS.Source.Load = false;
                    configurationItemLS.PendingDeletion.Load = false;
                    configurationItemLS.Relationships.Load = false;
                    // Each template is constructed from an ID read from the row, or 0 when the
                    // column is null. The constructor receives 0 just as it would any other ID.
                    Agent.configurationItemAutoCreateAssetTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ASSET_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemAutoCreateCustomerTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemAutoCreateCustomerGroupTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemAutoCreateCompanyTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_COMPANY_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemAutoCreateRepTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemAutoCreateRepGroupTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_TEMPLATE_ID"], 0), configurationItemLS);

                    // Built from false, with only the two label members switched on. It is shared
                    // by every ConfigurationItemRelationship constructed below.
                    ConfigurationItemRelationshipLoadSpan configurationItemRelationshipLS = new ConfigurationItemRelationshipLoadSpan(false);
                    configurationItemRelationshipLS.Label.Load = true;
                    configurationItemRelationshipLS.OppositeLabel.Load = true;
                    Agent.configurationItemAutoCreateCustomerGroupRelationship = new ConfigurationItemRelationship(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_ID"], 0), configurationItemRelationshipLS);
                    // Each relationship has a companion IsParent flag that is read separately and
                    // defaults to false.
                    Agent.configurationItemAutoCreateCustomerGroupRelationshipIsParent = ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_IS_PARENT"], false);
                    Agent.configurationItemAutoCreateRepGroupRelationship = new ConfigurationItemRelationship(ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_ID"], 0), configurationItemRelationshipLS);
                    Agent.configurationItemAutoCreateRepGroupRelationshipIsParent = ReadValue(dr["AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_IS_PARENT"], false);

                    Agent.configurationItemGroupSyncEnabled = ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_ENABLED"], false);
                    Agent.configurationItemGroupSyncThreshold = ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_THRESHOLD"], 0);
                    Agent.configurationItemGroupSyncStartTime = ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_START_TIME"], "1:30");
                    // Group sync reuses both load spans built above, so these lines must stay
                    // after them.
                    Agent.configurationItemGroupSyncCustomerTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemGroupSyncCustomerRelationship = new ConfigurationItemRelationship(ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_ID"], 0), configurationItemRelationshipLS);
                    Agent.configurationItemGroupSyncCustomerRelationshipIsParent = ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_IS_PARENT"], false);
                    Agent.configurationItemGroupSyncRepTemplate = new ConfigurationItem(ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_TEMPLATE_ID"], 0), configurationItemLS);
                    Agent.configurationItemGroupSyncRepRelationship = new ConfigurationItemRelationship(ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_ID"], 0), configurationItemRelationshipLS);
                    Agent.configurationItemGroupSyncRepRelationshipIsParent = ReadValue(dr["AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_IS_PARENT"], false);

                    //Directory settings
                    Directory.Syncronization.nabSyncEnabled = ReadValue(dr["NAB_SYNC_ENABLED"], false);
                    Directory.Syncronization.nabSearchRoot = ReadValue(dr["NAB_SEARCH_ROOT"], "");
                    Directory.Syncronization.nabUsername = ReadValue(dr["NAB_USERNAME"], "");
                    Directory.Syncronization.nabPassword = ReadValue(dr["NAB_PASSWORD"], "");
                    Directory.Syncronization.crmSyncEnabled = ReadValue(dr["CRM_SYNC_ENABLED"], false);
                    Directory.Syncronization.crmServerAddress = ReadValue(dr["CRM_SERVER"], "");
                    Directory.Syncronization.crmDatabaseName = ReadValue(dr["CRM_DATABASE"], "");
                    Directory.Syncronization.crmSqlUserName = ReadValue(dr["CRM_SQL_USERNAME"], "");
                    Directory.Syncronization.crmSqlPassword = ReadValue(dr["CRM_SQL_PASSWORD"], "");
                    Directory.Syncronization.rdbSyncEnabled = ReadValue(dr["RDB_SYNC_ENABLED"], false);
                    Directory.Syncronization.rdbConnectionString = ReadValue(dr["RDB_CONNECTION_STRING"], "");
                    Directory.Syncronization.rdbQuery = ReadValue(dr["RDB_QUERY"], "");
                    // Uses the RdbColumData overload: the column must hold a byte array, which is
                    // passed to the RdbColumData constructor. The default instance is constructed
                    // on every load, even when the column has data and the default is discarded.
                    Directory.Syncronization.rdbColumData = ReadValue(dr["RDB_COLUM_DATA"], new RdbColumData());
                    Directory.Syncronization.rdbEudAccessEnabled = ReadValue(dr["RDB_EUD_ACCESS_ENABLED"], false);

                    //Survey settings
                    Survey.enabled = ReadValue(dr["USE_SURVEY"], false);
                    Survey.questionEditEnabled = ReadValue(dr["SURVEY_QUESTION_EDIT_ENABLED"], false);

                    //Problem Settings
                    ProblemConfigurationLoadSpan problemConfigLoadSpan = new ProblemConfigurationLoadSpan(true);
                    // The span was built from true. Each nested member is then told to load all of
                    // its properties, including Impact and Urgency under DefaultMapping.
                    problemConfigLoadSpan.DefaultAssignee.LoadAllProperties();
                    problemConfigLoadSpan.DefaultMapping.LoadAllProperties();
                    problemConfigLoadSpan.DefaultMapping.Impact.LoadAllProperties();
                    problemConfigLoadSpan.DefaultMapping.Urgency.LoadAllProperties();
                    problemConfigLoadSpan.DefaultStatus.LoadAllProperties();
                    problemConfigLoadSpan.IncidentClosureStatus.LoadAllProperties();

                    // The whole Problem object is replaced by the record with key 1, and the flag
                    // on the next line is written onto that new instance. This order must stay:
                    // setting the flag before the replacement would lose it with the old object.
                    Problem = ProblemConfigurationService.Get(1, problemConfigLoadSpan);
                    ProblemCustomNumberConfigLoadSpan problemCustomNumberNumberLoadSpan = new ProblemCustomNumberConfigLoadSpan(false);
                    problemCustomNumberNumberLoadSpan.Enable.Load = true;
                    Problem.customNumberEnabled = ProblemCustomNumberConfigService.Get(1, problemCustomNumberNumberLoadSpan).Enable;


                    //Change Settings

                    ChangeConfigurationLoadSpan changeConfigLoadSpan = new ChangeConfigurationLoadSpan(true);
                    changeConfigLoadSpan.DefaultAssignee.LoadAllProperties();
                    changeConfigLoadSpan.DefaultMapping.LoadAllProperties();
                    changeConfigLoadSpan.DefaultMapping.Impact.LoadAllProperties();
                    changeConfigLoadSpan.DefaultMapping.Urgency.LoadAllProperties();
                    changeConfigLoadSpan.DefaultStatus.LoadAllProperties();
                    changeConfigLoadSpan.IncidentClosureStatus.LoadAllProperties();
                    changeConfigLoadSpan.ProblemClosureStatus.LoadAllProperties();
                    changeConfigLoadSpan.DefaultChangeType.LoadAllProperties();

                    Change = ChangeConfigurationService.Get(1, changeConfigLoadSpan);
                    ChangeCustomNumberConfigLoadSpan changeCustomNumberNumberLoadSpan = new ChangeCustomNumberConfigLoadSpan(false);
                    changeCustomNumberNumberLoadSpan.Enable.Load = true;
                    Change.customNumberEnabled = ChangeCustomNumberConfigService.Get(1, changeCustomNumberNumberLoadSpan).Enable;


                    //Purchasing
                    PurchasingConfigurationLoadSpan purchasingConfigLoadSpan = new PurchasingConfigurationLoadSpan(true);
                    purchasingConfigLoadSpan.DefaultApprovalCycle.LoadAllProperties();
                    purchasingConfigLoadSpan.DefaultClosedStatus.LoadAllProperties();
                    purchasingConfigLoadSpan.DefaultStatus.LoadAllProperties();

                    Purchasing = PurchasingConfigurationService.Get(1, purchasingConfigLoadSpan);
                    PurchaseCustomNumberConfigLoadSpan purchaseCustomNumberNumberLoadSpan = new PurchaseCustomNumberConfigLoadSpan(false);
                    purchaseCustomNumberNumberLoadSpan.Enable.Load = true;
                    Purchasing.customNumberEnabled = PurchaseCustomNumberConfigService.Get(1, purchaseCustomNumberNumberLoadSpan).Enable;


                    //Service Contracts
                    ServiceContractConfigurationLoadSpan serviceContractConfigLoadSpan = new ServiceContractConfigurationLoadSpan(true);
                    serviceContractConfigLoadSpan.DefaultCreateStatus.LoadAllProperties();
                    serviceContractConfigLoadSpan.DefaultEndStatus.LoadAllProperties();

                    ServiceContract = ServiceContractConfigurationService.Get(1, serviceContractConfigLoadSpan);
                    ServiceContractCustomNumberConfigLoadSpan customNumberLoadSpan = new ServiceContractCustomNumberConfigLoadSpan(false);
                    customNumberLoadSpan.Enable.Load = true;
                    // The last assignment of the load. Reaching it means every section above has
                    // been updated.
                    ServiceContract.customNumberEnabled = ServiceContractCustomNumberConfigService.Get(1, customNumberLoadSpan).Enable;

                }
            }
            catch (Exception ex)
            {
                // This uses the constructor that takes the code as an argument. Initialize or
                // Refresh wraps this exception once more, so the original cause of a load failure
                // sits two InnerException levels down.
                throw new FenvoliaException("SysConfig failed to retrieve configuration settings from the database.", ExceptionCodes.ApplicationError, ex);
            }
        }


        /// <summary>
        /// Converts with Convert.ToInt32, which accepts numeric types, bool and numeric strings.
        /// Fractional numbers round to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4.
        /// Non-numeric text, or a value outside the int range, throws, and the empty catch then
        /// returns the default.
        /// </summary>
        private static int ReadValue(object source, int defaultResult)
        {
            int result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = Convert.ToInt32(source);
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Uses an unboxing cast, so only a value stored as a boolean is accepted. A boxed integer
        /// such as 1, or the text true, throws InvalidCastException, and the default is returned.
        /// </summary>
        private static bool ReadValue(object source, bool defaultResult)
        {
            bool result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (bool)source;
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Follows the same unboxing rule as the bool overload. Only a boxed DateTime is returned;
        /// anything else yields the default.
        /// </summary>
        private static DateTime ReadValue(object source, DateTime defaultResult)
        {
            DateTime result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (DateTime)source;
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// The reference cast returns the same array object it was given, not a copy. A value of
        /// any other type yields the default.
        /// </summary>
        private static byte[] ReadValue(object source, byte[] defaultResult)
        {
            byte[] result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (byte[])source;
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Accepts any value that is not null or DBNull through ToString. A boxed 25 becomes the
        /// text 25, and a boolean becomes True or False. Only a ToString that throws would reach
        /// the catch.
        /// </summary>
        private static string ReadValue(object source, string defaultResult)
        {
            string result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = source.ToString();
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Formats the value as text and parses it with Int32.Parse, so a boxed 2 and the text 2
        /// both give (RoutingMethod)2. Text such as 2.0, or a boolean, fails to parse and returns
        /// the default. The cast does not check that the number names a defined member.
        /// </summary>
        private static RoutingMethod ReadValue(object source, RoutingMethod defaultResult)
        {
            RoutingMethod result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (RoutingMethod)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Same parse-and-cast steps as the RoutingMethod overload, producing an OwnerType. Any
        /// integer is accepted, and unparsable text returns the default.
        /// </summary>
        private static OwnerType ReadValue(object source, OwnerType defaultResult)
        {
            OwnerType result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (OwnerType)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Same parse-and-cast steps, producing a CustWHPostMethod. A value that does not parse as
        /// an integer leaves the default.
        /// </summary>
        private static CustWHPostMethod ReadValue(object source, CustWHPostMethod defaultResult)
        {
            CustWHPostMethod result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (CustWHPostMethod)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Same parse-and-cast steps, producing a RightAnswersSearchOption. Combined numbers are
        /// passed through unchanged, since the cast does no checking.
        /// </summary>
        private static RightAnswersSearchOption ReadValue(object source, RightAnswersSearchOption defaultResult)
        {
            RightAnswersSearchOption result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (RightAnswersSearchOption)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Same parse-and-cast steps, producing an AssetNotificationRecipient. Null, DBNull and
        /// unparsable values all return the default.
        /// </summary>
        private static AssetNotificationRecipient ReadValue(object source, AssetNotificationRecipient defaultResult)
        {
            AssetNotificationRecipient result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (AssetNotificationRecipient)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Same parse-and-cast steps, producing an IncidentRouteMethod. Null, DBNull and unparsable
        /// values all return the default.
        /// </summary>
        private static IncidentRouteMethod ReadValue(object source, IncidentRouteMethod defaultResult)
        {
            IncidentRouteMethod result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (IncidentRouteMethod)Int32.Parse(source.ToString());
                }
            }
            catch { }

            return result;
        }


        /// <summary>
        /// The raw value must be a byte array, and a new RdbColumData is built from it. If the
        /// value is of another type, or the constructor throws, the default stays in place.
        /// </summary>
        private static RdbColumData ReadValue(object source, RdbColumData defaultResult)
        {
            RdbColumData result = defaultResult;

            try
            {
                if
                (
                    source != null &&
                    !(source is System.DBNull)
                )
                {
                    result = (RdbColumData)(new RdbColumData((byte[])source));
                }
            }
            catch { }

            return result;
        }
    }
}
