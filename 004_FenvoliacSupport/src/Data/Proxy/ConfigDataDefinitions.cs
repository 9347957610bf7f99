/*
 * Holds, as compile-time string constants, the text of configuration table names, column names and
 * one SQL subquery, on a struct that has no instance state. Members are read through the type
 * name, as in ConfigDataDefinitions.TABLE_CONFIG, so each name is spelled in one place. The struct
 * is partial, so other declarations of it in the same assembly and namespace may add members.
 * Because every member is const, each value is copied into any assembly compiled against it, and a
 * changed value reaches that assembly only when it is rebuilt.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
    public partial struct ConfigDataDefinitions
    {
        /// <summary>
        /// The TABLE_ values are table names: CONFIG plus five names made of CONFIG_ and a suffix.
        /// Renaming a C# identifier leaves the text unchanged, while editing a value changes the
        /// text that callers receive.
        /// </summary>
        public const string TABLE_CONFIG = "CONFIG";
        public const string TABLE_CONFIG_GLOBAL = "CONFIG_GLOBAL";
        public const string TABLE_CONFIG_DIRECTORY = "CONFIG_DIRECTORY";
        public const string TABLE_CONFIG_INCIDENT = "CONFIG_INCIDENT";
        public const string TABLE_CONFIG_ASSET = "CONFIG_ASSET";
        public const string TABLE_CONFIG_WIZARD = "CONFIG_WIZARD";

        /// <summary>
        /// Column names start here and carry the FIELD_ prefix. For most of them the value is the
        /// identifier with FIELD_ removed. The exceptions are noted where they occur, and a search
        /// for an identifier's text will not find their values.
        /// </summary>
        public const string FIELD_ID = "ID";
        public const string FIELD_ID_CONFIG = "ID_CONFIG";        
        public const string FIELD_ASSET_ENABLED = "ASSET_ENABLED";
        public const string FIELD_ATTACHMENTS_ENABLED = "ATTACHMENTS_ENABLED";
        public const string FIELD_SCAN_SETS = "SCAN_SETS";
        public const string FIELD_ASSET_INVENTORY_SCAN_MAX_HISTORY = "ASSET_INVENTORY_SCAN_MAX_HISTORY";
        public const string FIELD_ASSET_INVENTORY_SCAN_LOG_MAX_AGE = "ASSET_INVENTORY_SCAN_LOG_MAX_AGE";
        /// <summary>
        /// Sixteen IMPORT_ columns run from here through IMPORT_SYNC_FIELDS, and each value repeats
        /// its identifier without FIELD_. IMPORT_TYPE, IMPORT_MAP_TYPE and IMPORT_DEFAULT_TYPE are
        /// three separate names, as are IMPORT_MAP_OWNER, IMPORT_CREATE_OWNER and
        /// IMPORT_DEFAULT_OWNER.
        /// </summary>
        public const string FIELD_IMPORT_CONNECTION_STRING = "IMPORT_CONNECTION_STRING";
        public const string FIELD_IMPORT_QUERY = "IMPORT_QUERY";
        public const string FIELD_IMPORT_DUPLICATES = "IMPORT_DUPLICATES";
        public const string FIELD_IMPORT_NAME = "IMPORT_NAME";
        public const string FIELD_IMPORT_MAP_TYPE = "IMPORT_MAP_TYPE";
        public const string FIELD_IMPORT_TYPE = "IMPORT_TYPE";
        public const string FIELD_IMPORT_DEFAULT_TYPE = "IMPORT_DEFAULT_TYPE";
        public const string FIELD_IMPORT_MAP_OWNER = "IMPORT_MAP_OWNER";
        public const string FIELD_IMPORT_FNAME = "IMPORT_FNAME";
        public const string FIELD_IMPORT_LNAME = "IMPORT_LNAME";
        public const string FIELD_IMPORT_EMAIL = "IMPORT_EMAIL";
        public const string FIELD_IMPORT_CREATE_OWNER = "IMPORT_CREATE_OWNER";
        public const string FIELD_IMPORT_DEFAULT_OWNER = "IMPORT_DEFAULT_OWNER";
        public const string FIELD_IMPORT_MAPPED_COLUMNS = "IMPORT_MAPPED_COLUMNS";
        public const string FIELD_IMPORT_ENABLED = "IMPORT_ENABLED";
        public const string FIELD_IMPORT_SYNC_FIELDS = "IMPORT_SYNC_FIELDS";
        public const string FIELD_TECH_CLIENT_URL = "TECH_CLIENT_URL";
        public const string FIELD_MOBILE_CLIENT_URL = "MOBILE_CLIENT_URL";
        public const string FIELD_USER_CLIENT_URL = "USER_CLIENT_URL";
        public const string FIELD_EMAIL_REPLY_TO_ADDRESS = "EMAIL_REPLY_TO_ADDRESS";

        /// <summary>
        /// The ID_DEF_ columns and DEF_OWNER_TYPE are distinct names even though they share
        /// DEF_OWNER. ID_DEF_OWNER and ID_DEF_OWNER_GROUP differ only by the _GROUP suffix, so a
        /// prefix match on ID_DEF_OWNER would catch both.
        /// </summary>
        public const string FIELD_ID_DEF_OWNER = "ID_DEF_OWNER";
        public const string FIELD_ID_DEF_OWNER_GROUP = "ID_DEF_OWNER_GROUP";
        public const string FIELD_ID_DEF_INCIDENT_STATUS = "ID_DEF_INCIDENT_STATUS";
        public const string FIELD_ID_DEFAULT_MAPPING = "ID_DEFAULT_MAPPING";
        public const string FIELD_MAPPING_ENABLED = "MAPPING_ENABLED";
        public const string FIELD_SHORT_DESCRIPTION_ENABLED = "SHORT_DESCRIPTION_ENABLED";        
        public const string FIELD_SHORT_DESCRIPTION_REQUIRED = "SHORT_DESCRIPTION_REQUIRED";        
        public const string FIELD_DEF_OWNER_TYPE = "DEF_OWNER_TYPE";
        public const string FIELD_CATEGORY_DEPTH = "CATEGORY_DEPTH";
        public const string FIELD_CATEGORY_ENABLED = "CATEGORY_ENABLED";
        public const string FIELD_CUST_FIELDS_ENABLED = "CUST_FIELDS_ENABLED";
        public const string FIELD_CUST_WH_AUTOPOST = "CUST_WH_AUTOPOST";
        /// <summary>
        /// Here the value departs from the identifier: the text is
        /// INHERIT_CUSTOM_FIELD_VALUES_ON_HIERARCHIES, without the CUST_FIELDS_ part. The
        /// declaration spans two lines only for length, and the value is one literal.
        /// </summary>
        public const string FIELD_CUST_FIELDS_INHERIT_CUSTOM_FIELD_VALUES 
            = "INHERIT_CUSTOM_FIELD_VALUES_ON_HIERARCHIES";
        public const string FIELD_CUST_WH_ENABLED = "CUST_WH_ENABLED";
        public const string FIELD_AUTO_CUST_PROMPT = "AUTO_CUST_PROMPT";
        public const string FIELD_AUTO_ASSET_PROMPT = "AUTO_ASSET_PROMPT";
        public const string FIELD_FOLLOWUP_DAYS = "FOLLOWUP_DAYS";
        public const string FIELD_FOLLOWUP_ENABLED = "FOLLOWUP_ENABLED";
        public const string FIELD_FOLLOWUP_MESSAGE = "FOLLOWUP_MESSAGE";
        /// <summary>
        /// Routing settings come as ENABLED and METHOD pairs for five prefixes, GB, LB, NB, SB and
        /// LBSB, which gives ten columns. LBSB has its own pair and is not built from the LB and SB
        /// names.
        /// </summary>
        public const string FIELD_GB_ROUTE_ENABLED = "GB_ROUTE_ENABLED";
        public const string FIELD_GB_ROUTE_METHOD = "GB_ROUTE_METHOD";
        public const string FIELD_LB_ROUTE_ENABLED = "LB_ROUTE_ENABLED";
        public const string FIELD_LB_ROUTE_METHOD = "LB_ROUTE_METHOD";
        public const string FIELD_NB_ROUTE_ENABLED = "NB_ROUTE_ENABLED";
        public const string FIELD_NB_ROUTE_METHOD = "NB_ROUTE_METHOD";
        public const string FIELD_SB_ROUTE_ENABLED = "SB_ROUTE_ENABLED";
        public const string FIELD_SB_ROUTE_METHOD = "SB_ROUTE_METHOD";
        public const string FIELD_LBSB_ROUTE_ENABLED = "LBSB_ROUTE_ENABLED";
        public const string FIELD_LBSB_ROUTE_METHOD = "LBSB_ROUTE_METHOD";
        /// <summary>
        /// SB also has a category level column and four skill label columns. The labels are
        /// numbered 1 to 4 in the text, so no name exists for a fifth label.
        /// </summary>
        public const string FIELD_SB_ROUTE_CAT_LEVEL = "SB_ROUTE_CAT_LEVEL";
        public const string FIELD_SB_ROUTE_SKILL_LBL1 = "SB_ROUTE_SKILL_LBL1";
        public const string FIELD_SB_ROUTE_SKILL_LBL2 = "SB_ROUTE_SKILL_LBL2";
        public const string FIELD_SB_ROUTE_SKILL_LBL3 = "SB_ROUTE_SKILL_LBL3";
        public const string FIELD_SB_ROUTE_SKILL_LBL4 = "SB_ROUTE_SKILL_LBL4";
        /// <summary>
        /// Five LB weight columns, one for each of the suffixes EMERGENCY, HIGH, MED, LOW and
        /// SUSPEND. MED is abbreviated in both the identifier and the value.
        /// </summary>
        public const string FIELD_LB_WEIGHT_EMERGENCY = "LB_WEIGHT_EMERGENCY";
        public const string FIELD_LB_WEIGHT_HIGH = "LB_WEIGHT_HIGH";
        public const string FIELD_LB_WEIGHT_MED = "LB_WEIGHT_MED";
        public const string FIELD_LB_WEIGHT_LOW = "LB_WEIGHT_LOW";
        public const string FIELD_LB_WEIGHT_SUSPEND = "LB_WEIGHT_SUSPEND";

        /// <summary>
        /// WIH_ENABLED is spelled with WIH, while CUST_WH_ENABLED, CUST_WH_AUTOPOST,
        /// WH_POST_CS_ENABLED and ADD_WH_ON_CLOSED_INCIDENTS use WH. These are all separate
        /// strings.
        /// </summary>
        public const string FIELD_WIH_ENABLED = "WIH_ENABLED";
        public const string FIELD_WH_POST_CS_ENABLED = "WH_POST_CS_ENABLED";
        public const string FIELD_SLA_WINNER_IS_CUSTOMER = "SLA_WINNER_IS_CUSTOMER";
        public const string FIELD_USE_MOBILE = "USE_MOBILE";
        public const string FIELD_USE_EUD = "USE_EUD";
        public const string FIELD_USE_KB_APPROVAL = "USE_KB_APPROVAL";
        public const string FIELD_USE_RIGHT_ANSWERS = "USE_RIGHT_ANSWERS";
        public const string FIELD_USE_FEEDBACK = "USE_FEEDBACK";
        public const string FIELD_USE_USEFULNESS = "USE_USEFULNESS";
        public const string FIELD_USEFULNESS_QUESTION_TEXT = "USEFULNESS_QUESTION_TEXT";
        public const string FIELD_USEFULNESS_SHOW_COMMENTS = "USEFULNESS_SHOW_COMMENTS";
        public const string FIELD_USEFULNESS_COMMENTS_LABEL_TEXT = "USEFULNESS_COMMENTS_LABEL_TEXT";
        public const string FIELD_USE_SURVEY = "USE_SURVEY";
        public const string FIELD_RIGHT_ANSWERS_SEARCH_OPTIONS = "RIGHT_ANSWERS_SEARCH_OPTIONS";
        /// <summary>
        /// CUSTOM_FIELD_TAB_NAME here and CUST_FIELDS_TAB_NAME further down are two different
        /// strings, as are USE_CUSTOM_FIELDS and CUST_FIELDS_ENABLED above. No constant aliases
        /// another, so each of these pairs names two separate columns.
        /// </summary>
        public const string FIELD_CUSTOM_FIELD_TAB_NAME = "CUSTOM_FIELD_TAB_NAME";
        public const string FIELD_USE_CUSTOM_FIELDS = "USE_CUSTOM_FIELDS";

        /// <summary>
        /// Several agent tasks pair a THRESHOLD or ENABLED column with a START_TIME column, such as
        /// NAB_SYNC, CRM_SYNC and RDB_SYNC below. SLA, NOTIFY, EMAIL_PROCESS and AD_SYNC have a
        /// threshold only. Word order also varies: these names put THRESHOLD or START_TIME before
        /// the task, while later ones such as AGENT_SURVEY_THRESHOLD put it after, so no single
        /// pattern builds every name from a task.
        /// </summary>
        public const string FIELD_AGENT_THRESHOLD_SLA = "AGENT_THRESHOLD_SLA";
        public const string FIELD_AGENT_THRESHOLD_NOTIFY = "AGENT_THRESHOLD_NOTIFY";
        public const string FIELD_AGENT_THRESHOLD_EMAIL_PROCESS = "AGENT_THRESHOLD_EMAIL_PROCESS";
        public const string FIELD_AGENT_THRESHOLD_AD_SYNC = "AGENT_THRESHOLD_AD_SYNC";
        public const string FIELD_AGENT_THRESHOLD_NAB_SYNC = "AGENT_THRESHOLD_NAB_SYNC";
        public const string FIELD_AGENT_START_TIME_NAB_SYNC = "AGENT_START_TIME_NAB_SYNC";
        /// <summary>
        /// Archiving has three columns: a start time and an elapsed-days count here, and
        /// AGENT_INCIDENT_ARCHIVER_ENABLED a few lines below, whose text says ARCHIVER rather than
        /// ARCHIVE.
        /// </summary>
        public const string FIELD_AGENT_ARCHIVE_INCIDENT_START_TIME = "AGENT_ARCHIVE_INCIDENT_START_TIME";
        public const string FIELD_AGENT_ARCHIVE_INCIDENT_ELAPSED_DAYS = "AGENT_ARCHIVE_INCIDENT_ELAPSED_DAYS";
        public const string FIELD_AGENT_THRESHOLD_CRM_SYNC = "AGENT_THRESHOLD_CRM_SYNC";
        public const string FIELD_AGENT_START_TIME_CRM_SYNC = "AGENT_START_TIME_CRM_SYNC";
        public const string FIELD_AGENT_THRESHOLD_RDB_SYNC = "AGENT_THRESHOLD_RDB_SYNC";
        public const string FIELD_AGENT_START_TIME_RDB_SYNC = "AGENT_START_TIME_RDB_SYNC";
        public const string FIELD_AGENT_DB_MAINT_ENABLED = "AGENT_DB_MAINT_ENABLED";
        public const string FIELD_AGENT_DB_MAINT_START_TIME = "AGENT_DB_MAINT_START_TIME";
        public const string FIELD_AGENT_INCIDENT_ARCHIVER_ENABLED = "AGENT_INCIDENT_ARCHIVER_ENABLED";
        public const string FIELD_AGENT_ASSET_REMINDERS_ENABLED = "AGENT_ASSET_REMINDERS_ENABLED";
        public const string FIELD_AGENT_ASSET_REMINDERS_START_TIME = "AGENT_ASSET_REMINDERS_START_TIME";
        public const string FIELD_AGENT_ASSET_ITEM_INVENTORY_AGENT_ENABLED = "AGENT_ASSET_ITEM_INVENTORY_AGENT_ENABLED";
        public const string FIELD_AGENT_ASSET_ITEM_INVENTORY_AGENT_START_TIME = "AGENT_ASSET_ITEM_INVENTORY_AGENT_START_TIME";
        public const string FIELD_AGENT_LICENSE_MANAGEMENT_ENABLED = "AGENT_LICENSE_MANAGEMENT_ENABLED";
        public const string FIELD_AGENT_LICENSE_MANAGEMENT_START_TIME = "AGENT_LICENSE_MANAGEMENT_START_TIME";
        public const string FIELD_AGENT_FOLLOWUP_REMINDERS_ENABLED = "AGENT_FOLLOWUP_REMINDERS_ENABLED";
        public const string FIELD_AGENT_FOLLOWUP_REMINDERS_START_TIME = "AGENT_FOLLOWUP_REMINDERS_START_TIME";
        public const string FIELD_AGENT_AUTO_ASSET_CREATE_ENABLED = "AGENT_AUTO_ASSET_CREATE_ENABLED";
        public const string FIELD_AGENT_AUTO_ASSET_CREATE_TEMPLATE_ID = "AGENT_AUTO_ASSET_CREATE_TEMPLATE_ID";
        public const string FIELD_AGENT_AUTO_ASSET_CREATE_POPULATE_SERIAL_NUMBER = "AGENT_AUTO_ASSET_CREATE_POPULATE_SERIAL_NUMBER";
        public const string FIELD_AGENT_SURVEY_THRESHOLD = "AGENT_SURVEY_THRESHOLD";
        public const string FIELD_AGENT_SURVEY_START_TIME = "AGENT_SURVEY_START_TIME";
        public const string FIELD_AGENT_ALERT_THRESHOLD = "AGENT_ALERT_THRESHOLD";
        public const string FIELD_AGENT_ALERT_START_TIME = "AGENT_ALERT_START_TIME";
        public const string FIELD_AGENT_SERVICE_CONTRACT_THRESHOLD = "AGENT_SERVICE_CONTRACT_THRESHOLD";
        public const string FIELD_AGENT_SERVICE_CONTRACT_START_TIME = "AGENT_SERVICE_CONTRACT_START_TIME";
        public const string FIELD_AGENT_APPROVAL_REMINDER_THRESHOLD = "AGENT_APPROVAL_REMINDER_THRESHOLD";
        public const string FIELD_AGENT_APPROVAL_REMINDER_START_TIME = "AGENT_APPROVAL_REMINDER_START_TIME";
        /// <summary>
        /// The value drops the AGENT_ prefix that the identifier and its two neighbours carry, so
        /// the stored text is APPROVAL_REMINDER_AGENT_ENABLED.
        /// </summary>
        public const string FIELD_AGENT_APPROVAL_REMINDER_AGENT_ENABLED = "APPROVAL_REMINDER_AGENT_ENABLED";
        public const string FIELD_AGENT_ASSET_INVENTORY_SCANNER_ENABLED = "AGENT_ASSET_INVENTORY_SCANNER_ENABLED";
        public const string FIELD_AGENT_THRESHOLD_SCHEDULING = "AGENT_THRESHOLD_SCHEDULING";
        public const string FIELD_AGENT_THRESHOLD_CHANGE_SCHEDULING = "AGENT_THRESHOLD_CHANGE_SCHEDULING";
        public const string FIELD_AGENT_THRESHOLD_ASSET_IMPORT = "AGENT_THRESHOLD_ASSET_IMPORT";
        /// <summary>
        /// Configuration item settings split into three tasks: reminders, auto create and group
        /// sync. Reminders have ENABLED and START_TIME columns, while auto create and group sync
        /// each have ENABLED, THRESHOLD and START_TIME columns.
        /// </summary>
        public const string FIELD_AGENT_CONFIGURATION_ITEM_REMINDERS_ENABLED = "AGENT_CONFIGURATION_ITEM_REMINDERS_ENABLED";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_REMINDERS_START_TIME = "AGENT_CONFIGURATION_ITEM_REMINDERS_START_TIME";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ENABLED = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ENABLED";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_THRESHOLD = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_THRESHOLD";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_START_TIME = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_START_TIME";
        /// <summary>
        /// Auto create has six template ID columns, for ASSET, CUSTOMER, CUSTOMER_GROUP, COMPANY,
        /// REP and REP_GROUP. It has a RELATIONSHIP_ID and RELATIONSHIP_IS_PARENT pair only for the
        /// two GROUP sides.
        /// </summary>
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ASSET_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_ASSET_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_IS_PARENT = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_GROUP_RELATIONSHIP_IS_PARENT";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_COMPANY_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_COMPANY_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_ID = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_IS_PARENT = "AGENT_CONFIGURATION_ITEM_AUTO_CREATE_REP_GROUP_RELATIONSHIP_IS_PARENT";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_ENABLED = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_ENABLED";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_THRESHOLD = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_THRESHOLD";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_START_TIME = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_START_TIME";
        /// <summary>
        /// Group sync repeats the pattern for CUSTOMER and REP only, with a template ID, a
        /// relationship ID and an IS_PARENT column for each. These names have no GROUP after the
        /// side.
        /// </summary>
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_ID = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_IS_PARENT = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_IS_PARENT";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_TEMPLATE_ID = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_TEMPLATE_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_ID = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_ID";
        public const string FIELD_AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_IS_PARENT = "AGENT_CONFIGURATION_ITEM_GROUP_SYNC_REP_RELATIONSHIP_IS_PARENT";
        /// <summary>
        /// The value is DEF_PRIORITY, without the INCIDENT that appears in the identifier.
        /// </summary>
        public const string FIELD_DEF_INCIDENT_PRIORITY = "DEF_PRIORITY";
        /// <summary>
        /// Six OUTBOUND_MAIL_ columns cover the server, user name, password, SMTP authentication,
        /// encryption type and port. Like the others here, these constants hold the column name,
        /// not the setting itself.
        /// </summary>
        public const string FIELD_OUTBOUND_MAIL_SERVER = "OUTBOUND_MAIL_SERVER";
        public const string FIELD_OUTBOUND_MAIL_USER_NAME = "OUTBOUND_MAIL_USER_NAME";
        public const string FIELD_OUTBOUND_MAIL_PASSWORD = "OUTBOUND_MAIL_PASSWORD";
        public const string FIELD_OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION = "OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION";
        public const string FIELD_OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE = "OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE";
        public const string FIELD_OUTBOUND_MAIL_PORT_NUMBER = "OUTBOUND_MAIL_PORT_NUMBER";
        public const string FIELD_LOGIN_TIMEOUT = "LOGIN_TIMEOUT";
        public const string FIELD_PERMISSIONS_ENABLED = "PERMISSIONS_ENABLED";
        public const string FIELD_TICKET_CLOSE_KB_PROMPT_ENABLED = "TICKET_CLOSE_KB_PROMPT_ENABLED";
        public const string FIELD_OPEN_TICKET_CUST_PROMPT_ENABLED = "OPEN_TICKET_CUST_PROMPT_ENABLED";
        public const string FIELD_CUST_FIELDS_TAB_NAME = "CUST_FIELDS_TAB_NAME";
        public const string FIELD_SYNC_LOCK = "SYNC_LOCK";



        /// <summary>
        /// From here the identifiers say SYNC where the values do not. NAB_SEARCH_ROOT,
        /// NAB_USERNAME, NAB_PASSWORD, CRM_SERVER and CRM_DATABASE all lack it, and the CRM user
        /// name and password values say CRM_SQL_ instead. Among the NAB and CRM constants, only
        /// NAB_SYNC_ENABLED and CRM_SYNC_ENABLED keep SYNC in the text.
        /// </summary>
        public const string FIELD_NAB_SYNC_SEARCHROOT = "NAB_SEARCH_ROOT";
        public const string FIELD_NAB_SYNC_USERNAME = "NAB_USERNAME";
        public const string FIELD_NAB_SYNC_PASSWORD = "NAB_PASSWORD";
        public const string FIELD_NAB_SYNC_ENABLED = "NAB_SYNC_ENABLED";
        public const string FIELD_CRM_SYNC_SERVER = "CRM_SERVER";
        public const string FIELD_CRM_SYNC_DATABASE = "CRM_DATABASE";
        public const string FIELD_CRM_SYNC_USERNAME = "CRM_SQL_USERNAME";
        public const string FIELD_CRM_SYNC_PASSWORD = "CRM_SQL_PASSWORD";
        public const string FIELD_CRM_SYNC_ENABLED = "CRM_SYNC_ENABLED";
        /// <summary>
        /// RDB follows the same rule. RDB_SYNC_ENABLED keeps SYNC in its value, while the
        /// connection string, query and column data values start with RDB_ alone.
        /// RDB_EUD_ACCESS_ENABLED has no SYNC in either form.
        /// </summary>
        public const string FIELD_RDB_SYNC_ENABLED = "RDB_SYNC_ENABLED";
        public const string FIELD_RDB_EUD_ACCESS_ENABLED = "RDB_EUD_ACCESS_ENABLED";
        public const string FIELD_RDB_SYNC_CONNECTION_STRING = "RDB_CONNECTION_STRING";
        public const string FIELD_RDB_SYNC_QUERY = "RDB_QUERY";
        public const string FIELD_RDB_SYNC_COLUM_DATA = "RDB_COLUM_DATA";
        public const string FIELD_CONF_TIME_RECON = "CONF_TIME_RECON";

        public const string FIELD_CONF_TIME_REP_RESPONSE = "CONF_TIME_REP_RESPONSE";
        /// <summary>
        /// Eight CONF_MESSAGE_ columns follow, placed between the TIME_ settings for recon and rep
        /// response above and the work hours start and end below. Their names fix only where each
        /// message is stored, not what it says.
        /// </summary>
        public const string FIELD_CONF_MESSAGE_UNKNOWN_ERROR = "CONF_MESSAGE_UNKNOWN_ERROR";
        public const string FIELD_CONF_MESSAGE_REP_UNAVAILABLE = "CONF_MESSAGE_REP_UNAVAILABLE";
        public const string FIELD_CONF_MESSAGE_REQUESTMAKER_UNAVAILABLE = "CONF_MESSAGE_REQUESTMAKER_UNAVAILABLE";
        public const string FIELD_CONF_MESSAGE_SUCCESS = "CONF_MESSAGE_SUCCESS";
        public const string FIELD_CONF_MESSAGE_REP_PARDON = "CONF_MESSAGE_REP_PARDON";
        public const string FIELD_CONF_MESSAGE_INVIT_TEMPLATE = "CONF_MESSAGE_INVIT_TEMPLATE";
        public const string FIELD_CONF_MESSAGE_REQUESTMAKER_SUCCESS = "CONF_MESSAGE_REQUESTMAKER_SUCCESS";
        public const string FIELD_CONF_MESSAGE_SERVICE_UNAVAILABLE = "CONF_MESSAGE_SERVICE_UNAVAILABLE";

        public const string FIELD_CONF_TIME_WORKHRS_START = "CONF_TIME_WORKHRS_START";
        public const string FIELD_CONF_TIME_WORKHRS_END = "CONF_TIME_WORKHRS_END";

        public const string FIELD_CONF_MAX_REPS = "CONF_MAX_REPS";

        public const string FIELD_FORCE_CUST_FIELDS_DATE_PICKER = "FORCE_CUST_FIELDS_DATE_PICKER";

        public const string FIELD_REP_HISTORY_TIME_REQUIRED = "REP_HISTORY_TIME_REQUIRED";
        public const string FIELD_REP_HISTORY_DIALOG_ENABLED = "REP_HISTORY_DIALOG_ENABLED";
        public const string FIELD_SURVEY_CLIENT_URL = "SURVEY_CLIENT_URL";

        public const string FIELD_SURVEY_QUESTION_EDIT_ENABLED = "SURVEY_QUESTION_EDIT_ENABLED";

        public const string FIELD_ROUTE_COMMENTS_FOR_SAME_ASSIGNEE_ENABLED = "ROUTE_COMMENTS_FOR_SAME_ASSIGNEE_ENABLED";
        /// <summary>
        /// The value reads SAVE_ROUTE_, not SAVE_ROUTING_ as in the identifier.
        /// </summary>
        public const string FIELD_SAVE_ROUTING_COMMENTS_TO_WORK_HISTORY = "SAVE_ROUTE_COMMENTS_TO_WORK_HISTORY";
        public const string FIELD_ADD_WH_ON_CLOSED_INCIDENTS = "ADD_WH_ON_CLOSED_INCIDENTS";

        public const string FIELD_DISPLAY_ASSETS_TAB = "DISPLAY_ASSETS_TAB";
        public const string FIELD_DISPLAY_SCANS_TAB = "DISPLAY_SCANS_TAB";
        public const string FIELD_DISPLAY_CONFIGURATION_ITEMS_TAB = "DISPLAY_CONFIGURATION_ITEMS_TAB";

        public const string FIELD_EMAIL_INCIDENT_UPDATE_ENABLED = "EMAIL_INCIDENT_UPDATE_ENABLED";

        public const string FIELD_OTN_ENABLED = "OTN_ENABLED";

        public const string FIELD_INCIDENT_NOTIF_EXPIR_THRESHOLD = "INCIDENT_NOTIF_EXPIR_THRESHOLD";

        /// <summary>
        /// The WIZARD in these two identifiers does not appear in the values, which are just
        /// CURRENT_STEP_INDEX and COMPLETED. Searching stored names for WIZARD will not find these
        /// two.
        /// </summary>
        public const string FIELD_WIZARD_CURRENT_STEP_INDEX = "CURRENT_STEP_INDEX";
        public const string FIELD_WIZARD_COMPLETED = "COMPLETED";
        public const string FIELD_DATABASE_EVENT_LOG_MAX_AGE = "DATABASE_EVENT_LOG_MAX_AGE";
        public const string FIELD_USE_PROBLEM_MANAGEMENT = "USE_PROBLEM_MANAGEMENT";
        public const string FIELD_USE_CHANGE_MANAGEMENT = "USE_CHANGE_MANAGEMENT";
        public const string FIELD_USE_PURCHASING = "USE_PURCHASING";
        public const string FIELD_USE_SILVERLIGHT_CHARTS = "USE_SILVERLIGHT_CHARTS";

        public const string FIELD_USE_SERVICE_CONTRACTS = "USE_SERVICE_CONTRACTS";
        public const string FIELD_USE_CMDB = "USE_CMDB";
        public const string FIELD_USE_SERVICE_CATALOGS = "USE_SERVICE_CATALOGS";

        public const string FIELD_ALLOW_IMAGE_UPLOADS = "ALLOW_IMAGE_UPLOADS";

        public const string FIELD_ACKNOWLEDGEMENT_ENABLED = "ACKNOWLEDGEMENT_ENABLED";

        /// <summary>
        /// The value is APPROVALS_ENABLED, without the INCIDENT_ from the identifier.
        /// </summary>
        public const string FIELD_INCIDENT_APPROVALS_ENABLED = "APPROVALS_ENABLED";

        /// <summary>
        /// These six constants lack the FIELD_ prefix but are plain name strings in the same form.
        /// The first three drop PRODUCT_ from their values, and SQL_REPORTING_ROOT_FOLDER maps to
        /// SQL_REPORT_SERVER_ROOT_FOLDER.
        /// </summary>
        public const string SQL_SERVER_PRODUCT_VERSION = "SQL_SERVER_VERSION";
        public const string SQL_SERVER_PRODUCT_LEVEL = "SQL_SERVER_LEVEL";
        public const string SQL_SERVER_PRODUCT_EDITION = "SQL_SERVER_EDITION";
        public const string SQL_SERVER_REPORTING_ENABLED = "SQL_SERVER_REPORTING_ENABLED";
        public const string SQL_REPORTING_ROOT_FOLDER = "SQL_REPORT_SERVER_ROOT_FOLDER";
        public const string SQL_REPORT_SERVER_URL = "SQL_REPORT_SERVER_URL";

        public const string FIELD_EMAIL_NOTIFICATION_LOOP_LIMIT = "EMAIL_NOTIFICATION_LOOP_LIMIT";

        public const string FIELD_USE_MULTI_LEVEL_COMPANIES = "USE_MULTI_LEVEL_COMPANIES";

        /// <summary>
        /// Unlike the others, this is a parenthesised SQL subquery, not a name, so it can stand
        /// where a single value is expected, as in WHERE ID_CONFIG = (SELECT TOP 1 ID FROM CONFIG).
        /// TOP 1 is SQL Server syntax. The subquery yields NULL when CONFIG has no rows, and a
        /// comparison with NULL matches nothing. With several rows and no ORDER BY, which ID comes
        /// back is not fixed. ID and CONFIG are written out here, so editing FIELD_ID or
        /// TABLE_CONFIG leaves this text unchanged.
        /// </summary>
        public const string CONFIG_GLOBAL_ID = "(SELECT TOP 1 ID FROM CONFIG)";
    }
}
