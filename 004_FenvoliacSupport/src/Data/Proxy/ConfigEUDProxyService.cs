/*
 * Names the CONFIG_EUD table, its columns and the child tables that hang off a configuration row,
 * and joins those names into ready-made comma-separated column lists. Being private members of a
 * partial class, these constants can be read by every part of ConfigEUDProxyService but by nothing
 * outside it. C# folds the string concatenations at compile time, so each list is one constant
 * string and costs nothing at run time. SUMMARY_COLUMNS gathers the per-configuration settings,
 * ALL_COLUMNS puts the row key in front of them, and each child table gets its own small lists.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Data.Proxy
{
  public partial class ConfigEUDProxyService : DataProxyService
  {
    #region Table column constants
    /// <summary>
    /// Name of the main settings table; every column constant from EUD_ENABLED down to
    /// CHANGE_SHOW_SERVICE_CONTRACT, plus the layout and priority-select constants further down,
    /// names a column of this table.
    /// </summary>
    private const String EUD_TABLE = "CONFIG_EUD";
    /// <summary>
    /// Row key of CONFIG_EUD. It is left out of SUMMARY_COLUMNS and added only in ALL_COLUMNS, so a
    /// column list without the key stays available.
    /// </summary>
    private const String IDENTIFIER = "ID";

    /// <summary>
    /// Portal-wide switches and addresses. In each of these the constant's name and its string
    /// value are the same, so a search for either finds the other.
    /// </summary>
    private const String EUD_ENABLED = "EUD_ENABLED";
    private const String EUD_URL = "EUD_URL";       
    private const String BANNER_ENABLED = "BANNER_ENABLED";
    private const String BANNER_URL = "BANNER_URL";
    private const String CONTENT_URL = "CONTENT_URL";
    /// <summary>
    /// The constant's name and its value differ here: the code says AUTHENTICATION_METHOD but the
    /// column it names is FORCE_AUTHENTICATION. Any SQL built from this constant uses the value, so
    /// search the database schema for FORCE_AUTHENTICATION.
    /// </summary>
    private const String AUTHENTICATION_METHOD = "FORCE_AUTHENTICATION";
    private const String THEME = "THEME";

    /// <summary>
    /// Incident-form field toggles follow. Each is one column of CONFIG_EUD and appears in
    /// SUMMARY_COLUMNS, though not in the order declared here.
    /// </summary>
    private const String CATEGORY_ENABLED = "CATEGORY_ENABLED";
    private const String RES_ENABLED = "RES_ENABLED";
    private const String WH_ENABLED = "WH_ENABLED";
    private const String CUSTOM_ENABLED = "CUSTOM_ENABLED";
    private const String STATUS_ENABLED = "STATUS_ENABLED";
    private const String PRIORITY_ENABLED = "PRIORITY_ENABLED";
    private const String INCIDENT_SHOW_IMPACT = "INCIDENT_SHOW_IMPACT";
    private const String INCIDENT_SHOW_URGENCY = "INCIDENT_SHOW_URGENCY";
    private const String DATE_ENABLED = "DATE_ENABLED";
    private const String ASSET_ENABLED = "ASSET_ENABLED";
    private const String CONFIGURATION_ITEM_ENABLED = "CONFIGURATION_ITEM_ENABLED";
    private const String ATTACHMENTS_ENABLED = "ATTACHMENTS_ENABLED";
    private const String CHANGE_ASSET_ENABLED = "CHANGE_ASSET_ENABLED";
    private const String CHANGE_ATTACHMENTS_ENABLED = "CHANGE_ATTACHMENTS_ENABLED";
    private const String LOCATION_OVERRIDE_ENABLED = "LOCATION_OVERRIDE_ENABLED";
    private const String APPROVAL_HISTORY_ENABLED = "APPROVAL_HISTORY_ENABLED";
    private const String AUDIT_HISTORY_ENABLED = "AUDIT_HISTORY_ENABLED";
    private const String CORRESPONDENCE_HISTORY_ENABLED = "CORRESPONDENCE_HISTORY_ENABLED";
    private const String SLA_HISTORY_ENABLED = "SLA_HISTORY_ENABLED";
    /// <summary>
    /// The change-side counterpart further down has a name that ends in WORK_HISTORY but a value
    /// that ends in AUDIT_HISTORY, so the two columns match by value, not by constant name.
    /// </summary>
    private const String GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED = "GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED";
    private const String APPROVAL_NOTIFICATION_ENABLED = "APPROVAL_NOTIFICATION_ENABLED";

    /// <summary>
    /// Default owner and owner group for incidents. The change-side defaults are separate columns,
    /// ID_CHANGE_DEFAULT_OWNER and ID_CHANGE_DEFAULT_OWNER_GROUP.
    /// </summary>
    private const String ID_DEFAULT_OWNER = "ID_DEFAULT_OWNER";
    private const String ID_DEFAULT_OWNER_GROUP = "ID_DEFAULT_OWNER_GROUP";
        
    /// <summary>
    /// Default incident status and mapping IDs. Their change-side twins are
    /// ID_DEFAULT_CHANGE_STATUS and ID_DEFAULT_CHANGE_MAPPING. All four are in SUMMARY_COLUMNS.
    /// </summary>
    private const String ID_DEFAULT_INCIDENT_STATUS = "ID_DEFAULT_INCIDENT_STATUS";
    private const String ID_DEFAULT_INCIDENT_MAPPING = "ID_DEFAULT_INCIDENT_MAPPING";
    
    /// <summary>
    /// Incident routing settings, from here through ROUTE_SKILL_LEVEL. The change-side routing has
    /// its own set of columns with CHANGE in the name, so changing one set does not touch the
    /// other.
    /// </summary>
    private const String ID_LOAD_BALANCED_ROUTE_LOCATION = "ID_LOAD_BALANCED_ROUTE_LOCATION";
    private const String ID_LOAD_BALANCED_ROUTE_GROUP = "ID_LOAD_BALANCED_ROUTE_GROUP";
    private const String SUBMIT_MESSAGE = "SUBMIT_MESSAGE";
    private const String CHANGE_SUBMIT_MESSAGE = "CHANGE_SUBMIT_MESSAGE";
    private const String CREATE_CUSTOMER_ENABLED = "CREATE_CUSTOMER_ENABLED";
    private const String OWNER_EMAIL_ENABLED = "OWNER_EMAIL_ENABLED";
    private const String CHANGE_UPDATE_ENABLED = "CHANGE_UPDATE_ENABLED";
    private const String ROUTE_METHOD = "ROUTE_METHOD";
    private const String ROUTE_SKILL_LEVEL = "ROUTE_SKILL_LEVEL";
    private const String SHOW_FORGOT_PASSWORD_LINK = "SHOW_FORGOT_PASSWORD_LINK";
    private const String FORGOT_LOGIN_TEMPLATE_ID = "FORGOT_LOGIN_TEMPLATE_ID";
    private const String FORGOT_PASSWORD_EMAIL_EXPIRATION = "FORGOT_PASSWORD_EMAIL_EXPIRATION";
    private const String NAVIGATOR = "NAVIGATOR";
    private const String DEFAULT_AUTHENTICATION_TITLE = "DEFAULT_AUTHENTICATION_TITLE";
    /// <summary>
    /// The name says FORGOT_PASSWORD but the column value is shortened to
    /// DEFAULT_FORGOT_PASS_TITLE; keep the value as it is, because it must match the column name
    /// exactly.
    /// </summary>
    private const String DEFAULT_FORGOT_PASSWORD_TITLE = "DEFAULT_FORGOT_PASS_TITLE";
    private const String DEFAULT_REGISTER_TITLE = "DEFAULT_REGISTER_TITLE";
    /// <summary>
    /// The value must be spelled exactly as the database column is, whatever the spelling looks
    /// like, because SUMMARY_COLUMNS puts this string into the column list as it stands.
    /// </summary>
    private const String DISABLE_CONFIG_SESSION_CHACHE = "DISABLE_CONFIG_SESSION_CHACHE";
    /// <summary>
    /// The constant has INCIDENT in its name, but the column it names is plain DEFAULT_PRIORITY.
    /// </summary>
    private const String DEFAULT_INCIDENT_PRIORITY = "DEFAULT_PRIORITY";
    private const String GROUP_PERMISSIONS_ENABLED = "GROUP_PERMISSIONS_ENABLED";
    /// <summary>
    /// Name and value use different word order: ASSET_SUBMIT_ENABLED names the column
    /// ENABLE_ASSET_SUBMIT. The next constant, for configuration items, uses the ENABLE_ prefix in
    /// both name and value.
    /// </summary>
    private const String ASSET_SUBMIT_ENABLED = "ENABLE_ASSET_SUBMIT";
    private const String ENABLE_CONFIGURATION_ITEM_SUBMIT = "ENABLE_CONFIGURATION_ITEM_SUBMIT";
    /// <summary>
    /// Problem-view toggles follow. Together with the problem ALT_NUMBER and configuration-item
    /// constants declared further down, all of them are in SUMMARY_COLUMNS.
    /// </summary>
    private const String PROBLEM_ALLOW_CREATE_INC = "PROBLEM_ALLOW_CREATE_INC";
    private const String PROBLEM_SHOW_LONG_DESC = "PROBLEM_SHOW_LONG_DESC";
    private const String PROBLEM_SHOW_PRIORITY = "PROBLEM_SHOW_PRIORITY";
    private const String PROBLEM_SHOW_URGENCY = "PROBLEM_SHOW_URGENCY";
    private const String PROBLEM_SHOW_CATEGORY = "PROBLEM_SHOW_CATEGORY";
    private const String PROBLEM_SHOW_STATUS = "PROBLEM_SHOW_STATUS";
    private const String PROBLEM_SHOW_WORKAROUND = "PROBLEM_SHOW_WORKAROUND";
    private const String PROBLEM_SHOW_ROOT_CAUSE = "PROBLEM_SHOW_ROOT_CAUSE";
    private const String PROBLEM_SHOW_CUSTOM_FIELDS = "PROBLEM_SHOW_CUSTOM_FIELDS";
    private const String PROBLEM_SHOW_IMPACT = "PROBLEM_SHOW_IMPACT";
    private const String PROBLEM_SHOW_ASSETS = "PROBLEM_SHOW_ASSETS";
    private const String PROBLEM_SHOW_CONFIGURATION_ITEMS = "PROBLEM_SHOW_CONFIGURATION_ITEMS";
    private const String PROBLEM_SHOW_RESOLUTION = "PROBLEM_SHOW_RESOLUTION";
    private const String HOME_PAGE_TITLE = "HOME_PAGE_TITLE";
    private const String HOME_PAGE_CONTENT = "HOME_PAGE_CONTENT";
    /// <summary>
    /// Change-view toggles follow. They are separate columns from the incident switches above, so
    /// the incident and change forms are configured independently.
    /// </summary>
    private const String CHANGE_SHOW_PRIORITY = "CHANGE_SHOW_PRIORITY";
    private const String CHANGE_SHOW_URGENCY = "CHANGE_SHOW_URGENCY";
    private const String CHANGE_SHOW_CATEGORY = "CHANGE_SHOW_CATEGORY";
    private const String CHANGE_SHOW_STATUS = "CHANGE_SHOW_STATUS";
    private const String CHANGE_SHOW_RESULTS = "CHANGE_SHOW_RESULTS";
    private const String CHANGE_SHOW_REASON = "CHANGE_SHOW_REASON";
    private const String CHANGE_SHOW_CUSTOM_FIELDS = "CHANGE_SHOW_CUSTOM_FIELDS";
    private const String CHANGE_SHOW_IMPACT = "CHANGE_SHOW_IMPACT";
    private const String CHANGE_SHOW_ASSETS = "CHANGE_SHOW_ASSETS";
    private const String CHANGE_SHOW_APPROVAL_HISTORY = "CHANGE_SHOW_APPROVAL_HISTORY";
    private const String CHANGE_SHOW_APPROVAL_ALERT_BAR = "CHANGE_SHOW_APPROVAL_ALERT_BAR";
    private const String CHANGE_SHOW_SCHEDULED_IMP_DATE = "CHANGE_SHOW_SCHEDULED_IMP_DATE";
    private const String CHANGE_SHOW_DT_CLOSED = "CHANGE_SHOW_DT_CLOSED";
    private const String CHANGE_SHOW_TYPE = "CHANGE_SHOW_TYPE";
    private const String CHANGE_SHOW_AUDIT_HISTORY = "CHANGE_SHOW_AUDIT_HISTORY";
    private const String CHANGE_SHOW_CORRESPONDENCE_HISTORY = "CHANGE_SHOW_CORRESPONDENCE_HISTORY";
    private const String CHANGE_SHOW_CUSTOMER_WORK_HISTORY = "CHANGE_SHOW_CUSTOMER_WORK_HISTORY";
    /// <summary>
    /// Name and value differ: the constant ends in WORK_HISTORY, but the column it names ends in
    /// AUDIT_HISTORY.
    /// </summary>
    private const String CHANGE_SHOW_GENERIC_CUSTOMER_WORK_HISTORY = "CHANGE_SHOW_GENERIC_CUSTOMER_AUDIT_HISTORY";
    private const String CHANGE_SHOW_SLA_HISTORY = "CHANGE_SHOW_SLA_HISTORY";
    private const String CHANGE_SHOW_CONFIGURATION_ITEMS = "CHANGE_SHOW_CONFIGURATION_ITEMS";
    private const String CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED = "CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED";
    /// <summary>
    /// Change-side defaults and routing, the twins of the incident columns ID_DEFAULT_OWNER through
    /// ROUTE_SKILL_LEVEL, together with a default change type that has no incident twin.
    /// </summary>
    private const String ID_CHANGE_DEFAULT_OWNER = "ID_CHANGE_DEFAULT_OWNER";
    private const String ID_CHANGE_DEFAULT_OWNER_GROUP = "ID_CHANGE_DEFAULT_OWNER_GROUP";
    private const String ID_DEFAULT_CHANGE_STATUS = "ID_DEFAULT_CHANGE_STATUS";
    private const String ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP = "ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP";
    private const String ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION = "ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION";
    private const String CHANGE_ROUTE_METHOD = "CHANGE_ROUTE_METHOD";
    private const String CHANGE_ROUTE_SKILL_LEVEL = "CHANGE_ROUTE_SKILL_LEVEL";
    private const String ID_DEFAULT_CHANGE_MAPPING = "ID_DEFAULT_CHANGE_MAPPING";
    private const String CHANGE_LOCATION_OVERRIDE_ENABLED = "CHANGE_LOCATION_OVERRIDE_ENABLED";
    private const String ID_DEFAULT_CHANGE_TYPE = "ID_DEFAULT_CHANGE_TYPE";
    /// <summary>
    /// Purchase-view toggles and purchase defaults, through PURCHASE_SUBMIT_MESSAGE. Each one is a
    /// single column of CONFIG_EUD and is in SUMMARY_COLUMNS.
    /// </summary>
    private const String PURCHASE_SHOW_STATUS = "PURCHASE_SHOW_STATUS";
    private const String PURCHASE_SHOW_DT_CLOSED = "PURCHASE_SHOW_DT_CLOSED";
    private const String PURCHASE_SHOW_REQUESTED_BY = "PURCHASE_SHOW_REQUESTED_BY";
    private const String PURCHASE_SHOW_FOR = "PURCHASE_SHOW_FOR";
    private const String PURCHASE_SHOW_BILL_TO = "PURCHASE_SHOW_BILL_TO";
    private const String PURCHASE_SHOW_APPROVAL_ALERT_BAR = "PURCHASE_SHOW_APPROVAL_ALERT_BAR";
    private const String PURCHASE_SHOW_ASSETS = "PURCHASE_SHOW_ASSETS";
    private const String PURCHASE_SHOW_COMMENTS = "PURCHASE_SHOW_COMMENTS";
    private const String PURCHASE_SHOW_COST_CENTER = "PURCHASE_SHOW_COST_CENTER";
    private const String PURCHASE_SHOW_JOB_FUNCTION = "PURCHASE_SHOW_JOB_FUNCTION";
    private const String PURCHASE_SHOW_CUSTOM_FIELDS = "PURCHASE_SHOW_CUSTOM_FIELDS";
    private const String PURCHASE_SHOW_LINE_ITEMS = "PURCHASE_SHOW_LINE_ITEMS";
    /// <summary>
    /// Column name only; what this column holds is not shown here.
    /// </summary>
    private const String PURCHASE_HISTORY_TYPES_TO_DISPLAY = "PURCHASE_HISTORY_TYPES_TO_DISPLAY";
    private const String ID_DEFAULT_PURCHASE_STATUS = "ID_DEFAULT_PURCHASE_STATUS";
    private const String PURCHASE_ASSET_ENABLED = "PURCHASE_ASSET_ENABLED";
    private const String PURCHASE_ATTACHMENTS_ENABLED = "PURCHASE_ATTACHMENTS_ENABLED";
    private const String PURCHASE_REQUESTOR_SUBMITTER = "PURCHASE_REQUESTOR_SUBMITTER";
    private const String PURCHASE_SUBMIT_MESSAGE = "PURCHASE_SUBMIT_MESSAGE";
    /// <summary>
    /// Service-contract settings, through SERVICE_CONTRACT_SHOW_ALT_NUMBER. Like the other groups,
    /// each is one column of the main table.
    /// </summary>
    private const String SERVICE_CONTRACT_SHOW_AUDIT_HISTORY = "SERVICE_CONTRACT_SHOW_AUDIT_HISTORY";
    private const String SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY = "SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY";
    /// <summary>
    /// In the next two constants the word order of name and value differs: the name starts with
    /// SERVICE_CONTRACT_USE, while the column starts with USE_SERVICE_CONTRACT.
    /// </summary>
    private const String SERVICE_CONTRACT_USE_WITH_INCIDENT = "USE_SERVICE_CONTRACT_WITH_INCIDENT";
    private const String SERVICE_CONTRACT_USE_WITH_CHANGE = "USE_SERVICE_CONTRACT_WITH_CHANGE";
    private const String SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS = "SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS";
    private const String SERVICE_CONTRACT_SHOW_TYPE = "SERVICE_CONTRACT_SHOW_TYPE";
    private const String SERVICE_CONTRACT_SHOW_DURATION = "SERVICE_CONTRACT_SHOW_DURATION";
    private const String SERVICE_CONTRACT_SHOW_COMMENTS = "SERVICE_CONTRACT_SHOW_COMMENTS";
    private const String SERVICE_CONTRACT_NO_CONTRACT_MESSAGE = "SERVICE_CONTRACT_NO_CONTRACT_MESSAGE";
    private const String SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS = "SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS";
    /// <summary>
    /// This constant and the three after it have DISPLAY in their names, but their columns use
    /// SHOW, for example SERVICE_CONTRACT_SHOW_ALT_NUMBER. The incident version,
    /// INCIDENT_SHOW_ALT_NUMBER, uses SHOW in both name and value.
    /// </summary>
    private const String SERVICE_CONTRACT_DISPLAY_ALT_NUMBER = "SERVICE_CONTRACT_SHOW_ALT_NUMBER";
    private const String CHANGE_DISPLAY_ALT_NUMBER = "CHANGE_SHOW_ALT_NUMBER";
    private const String PROBLEM_DISPLAY_ALT_NUMBER = "PROBLEM_SHOW_ALT_NUMBER";
    private const String PURCHASE_DISPLAY_ALT_NUMBER = "PURCHASE_SHOW_ALT_NUMBER";
    private const String KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS = "KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS";
    /// <summary>
    /// Incident and change each have their own REC_CONF column. Both are in SUMMARY_COLUMNS.
    /// </summary>
    private const String INCIDENT_UPDATE_REC_CONF = "INCIDENT_UPDATE_REC_CONF";
    private const String CHANGE_UPDATE_REC_CONF = "CHANGE_UPDATE_REC_CONF";
    private const String INCIDENT_SHOW_SHORT_DESCRIPTION = "INCIDENT_SHOW_SHORT_DESCRIPTION";
    private const String INCIDENT_SHOW_ALT_NUMBER = "INCIDENT_SHOW_ALT_NUMBER";
    private const String INCIDENT_SHOW_ASSIGNEE = "INCIDENT_SHOW_ASSIGNEE";
    private const String CHANGE_SHOW_ASSIGNEE = "CHANGE_SHOW_ASSIGNEE";
    private const String INCIDENT_SHOW_SERVICE_CONTRACT = "INCIDENT_SHOW_SERVICE_CONTRACT";
    private const String CHANGE_SHOW_SERVICE_CONTRACT = "CHANGE_SHOW_SERVICE_CONTRACT";
    /// <summary>
    /// First of the child tables. Each one has an ID row key, an ID_CONFIG_EUD column that points
    /// back to a CONFIG_EUD row, and a value column. The link and key strings are the same across
    /// the tables, but each table keeps its own constants.
    /// </summary>
    private const String INCIDENT_STATUSES_TABLE = "EUD_INCIDENT_STATUSES_TO_DISPLAY";
    private const String INCIDENT_STATUSES_ID = "ID";
    private const String INCIDENT_STATUSES_ID_STATUS = "ID_STATUS";
    private const String INCIDENT_STATUSES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String PROBLEM_STATUSES_TABLE = "EUD_PROBLEM_STATUSES_TO_DISPLAY";
    private const String PROBLEM_STATUSES_ID = "ID";
    private const String PROBLEM_STATUSES_ID_STATUS = "ID_STATUS";
    private const String PROBLEM_STATUSES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String CHANGE_STATUSES_TABLE = "EUD_CHANGE_STATUSES_TO_DISPLAY";
    private const String CHANGE_STATUSES_ID = "ID";
    private const String CHANGE_STATUSES_ID_STATUS = "ID_STATUS";
    private const String CHANGE_STATUSES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String PURCHASE_STATUSES_TABLE = "EUD_PURCHASE_STATUSES_TO_DISPLAY";
    private const String PURCHASE_STATUSES_ID = "ID";
    private const String PURCHASE_STATUSES_ID_STATUS = "ID_STATUS";
    private const String PURCHASE_STATUSES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String SERVICE_CONTRACT_STATUSES_TABLE = "EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY";
    private const String SERVICE_CONTRACT_STATUSES_ID = "ID";
    private const String SERVICE_CONTRACT_STATUSES_ID_STATUS = "ID_STATUS";
    private const String SERVICE_CONTRACT_STATUSES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    /// <summary>
    /// In both representative-location tables the constant ending in ID_STATUS holds the value
    /// ID_LOCATION. The value decides which column is named, so their column lists end in
    /// ID_LOCATION.
    /// </summary>
    private const String REP_LOCATIONS = "EUD_REP_LOCATIONS_TO_DISPLAY";
    private const String REP_LOCATIONS_ID = "ID";
    private const String REP_LOCATIONS_ID_STATUS = "ID_LOCATION";
    private const String REP_LOCATIONS_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String CHANGE_REP_LOCATIONS = "EUD_CHANGE_REP_LOCATIONS_TO_DISPLAY";
    private const String CHANGE_REP_LOCATIONS_ID = "ID";
    private const String CHANGE_REP_LOCATIONS_ID_STATUS = "ID_LOCATION";
    private const String CHANGE_REP_LOCATIONS_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    /// <summary>
    /// The three template tables have only a template ID and a configuration link constant each.
    /// This part declares no row-key constant and no joined column list for them.
    /// </summary>
    private const String INCIDENT_TEMPLATES_TABLE = "CONFIG_EUD_INCIDENT_TEMPLATES";
    private const String INCIDENT_TEMPLATES_ID_INCIDENT_TEMPLATE = "ID_INCIDENT_TEMPLATE";
    private const String INCIDENT_TEMPLATES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String CHANGE_TEMPLATES_TABLE = "CONFIG_EUD_CHANGE_TEMPLATES";
    private const String CHANGE_TEMPLATES_ID_CHANGE_TEMPLATE = "ID_CHANGE_TEMPLATE";
    private const String CHANGE_TEMPLATES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String PURCHASE_TEMPLATES_TABLE = "CONFIG_EUD_PURCHASE_TEMPLATES";
    private const String PURCHASE_TEMPLATES_ID_PURCHASE_TEMPLATE = "ID_PURCHASE_TEMPLATE";
    private const String PURCHASE_TEMPLATES_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    /// <summary>
    /// Links a configuration row to group IDs. It has its own column list at the end of this
    /// region.
    /// </summary>
    private const String EUD_GROUP_PERMISSIONS = "EUD_GROUP_PERMISSIONS";
    private const String EUD_GROUP_PERMISSIONS_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String EUD_GROUP_PERMISSIONS_ID_GROUP = "ID_GROUP";
    /// <summary>
    /// Layout and priority-select columns belong to CONFIG_EUD itself, not to a child table, so all
    /// five are in SUMMARY_COLUMNS.
    /// </summary>
    private const String NAVIGATION_LAYOUT = "NAVIGATION_LAYOUT";
    private const String HOME_PAGE_COMPONENT_LAYOUT = "HOME_PAGE_COMPONENT_LAYOUT";
    private const String ENABLE_HOME_PAGE_COMPONENT_REPOSITION = "ENABLE_HOME_PAGE_COMPONENT_REPOSITION";
    private const String ENABLE_INCIDENT_PRIORITY_SELECT = "ENABLE_INCIDENT_PRIORITY_SELECT";
    private const String ENABLE_CHANGE_PRIORITY_SELECT = "ENABLE_CHANGE_PRIORITY_SELECT";
    /// <summary>
    /// For this table the component constant holds the value ID, so the component's identifier is
    /// that table's ID column, next to the ID_CONFIG_EUD link.
    /// </summary>
    private const String EUD_PORTAL_COMPONENTS = "EUD_PORTAL_COMPONENTS";
    private const String EUD_PORTAL_COMPONENTS_ID_CONFIG_EUD = "ID_CONFIG_EUD";
    private const String EUD_PORTAL_COMPONENTS_ID_COMPONENT = "ID";

    /// <summary>
    /// Every per-configuration setting constant is joined here with ", " between entries, and there
    /// is no separator after the last entry. The result starts "EUD_ENABLED, EUD_URL,
    /// BANNER_ENABLED, …" and ends "…, KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS". To add a column, put +
    /// ", " + before it or after it. A missing separator would run two names together into one
    /// identifier. A new setting declared above is not part of this list until it is added here.
    /// </summary>
    private const String SUMMARY_COLUMNS = EUD_ENABLED + ", "
                                         + EUD_URL + ", "
                                         + BANNER_ENABLED + ", "
                                         + BANNER_URL + ", "
                                         + CONTENT_URL + ", "
                                         + CATEGORY_ENABLED + ", "
                                         + RES_ENABLED + ", "
                                         + AUTHENTICATION_METHOD + ", "
                                         + THEME + ", "
                                         + CUSTOM_ENABLED + ", "
                                         + WH_ENABLED + ", "
                                         + STATUS_ENABLED + ", "
                                         + PRIORITY_ENABLED + ", "
                                         + DATE_ENABLED + ", "
                                         + ASSET_ENABLED + ", "
                                         + ATTACHMENTS_ENABLED + ", "
                                         + CHANGE_ASSET_ENABLED + ", "
                                         + CHANGE_ATTACHMENTS_ENABLED + ", "
                                         + ID_DEFAULT_OWNER + ", "
                                         + ID_DEFAULT_OWNER_GROUP + ", "
                                         + ID_DEFAULT_INCIDENT_STATUS + ", "
                                         + ID_LOAD_BALANCED_ROUTE_LOCATION + ", "
                                         + ID_LOAD_BALANCED_ROUTE_GROUP + ", "
                                         + SUBMIT_MESSAGE + ", "
                                         + CHANGE_SUBMIT_MESSAGE + ", "
                                         + CREATE_CUSTOMER_ENABLED + ", "
                                         + CHANGE_UPDATE_ENABLED + ", "
                                         + OWNER_EMAIL_ENABLED + ", "
                                         + HOME_PAGE_TITLE + ", "
                                         + HOME_PAGE_CONTENT + ", "
                                         + SHOW_FORGOT_PASSWORD_LINK + ", "
                                         + ROUTE_METHOD + ", "
                                         + ROUTE_SKILL_LEVEL + ", "
                                         + FORGOT_LOGIN_TEMPLATE_ID + ", "
                                         + FORGOT_PASSWORD_EMAIL_EXPIRATION + ", "
                                         + NAVIGATOR + ", "
                                         + DEFAULT_AUTHENTICATION_TITLE + ", "
                                         + DEFAULT_FORGOT_PASSWORD_TITLE + ", "
                                         + DEFAULT_REGISTER_TITLE + ", "
                                         + DISABLE_CONFIG_SESSION_CHACHE + ", "
                                         + DEFAULT_INCIDENT_PRIORITY + ", "
                                         + LOCATION_OVERRIDE_ENABLED + ", "
                                         + APPROVAL_HISTORY_ENABLED + ", "
                                         + APPROVAL_NOTIFICATION_ENABLED + ", "
                                         + AUDIT_HISTORY_ENABLED + ", "
                                         + CORRESPONDENCE_HISTORY_ENABLED + ", "
                                         + SLA_HISTORY_ENABLED + ", "
                                         + GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED + ", "
                                         + GROUP_PERMISSIONS_ENABLED + ", "
                                         + ASSET_SUBMIT_ENABLED + ", "
                                         + PROBLEM_ALLOW_CREATE_INC + ", "
                                         + PROBLEM_SHOW_ASSETS + ", "
                                         + PROBLEM_SHOW_CATEGORY + ", "
                                         + PROBLEM_SHOW_CUSTOM_FIELDS + ", "
                                         + PROBLEM_SHOW_IMPACT + ", "
                                         + PROBLEM_SHOW_LONG_DESC + ", "
                                         + PROBLEM_SHOW_PRIORITY + ", "
                                         + PROBLEM_SHOW_ROOT_CAUSE + ", "
                                         + PROBLEM_SHOW_STATUS + ", "
                                         + PROBLEM_SHOW_URGENCY + ", "
                                         + PROBLEM_SHOW_WORKAROUND + ", "
                                         + PROBLEM_SHOW_RESOLUTION + ", "
                                         + CHANGE_SHOW_PRIORITY + ", "
                                         + CHANGE_SHOW_URGENCY + ", "
                                         + CHANGE_SHOW_CATEGORY + ", "
                                         + CHANGE_SHOW_STATUS + ", "
                                         + CHANGE_SHOW_RESULTS + ", "
                                         + CHANGE_SHOW_REASON + ", "
                                         + CHANGE_SHOW_CUSTOM_FIELDS + ", "
                                         + CHANGE_SHOW_IMPACT + ", "
                                         + CHANGE_SHOW_ASSETS + ", "
                                         + CHANGE_SHOW_APPROVAL_HISTORY + ", "
                                         + CHANGE_SHOW_APPROVAL_ALERT_BAR + ", "
                                         + CHANGE_SHOW_SCHEDULED_IMP_DATE + ", "
                                         + CHANGE_SHOW_DT_CLOSED + ", "
                                         + CHANGE_SHOW_TYPE + ", "
                                         + INCIDENT_UPDATE_REC_CONF + ", "
                                         + CHANGE_UPDATE_REC_CONF + ", "
                                         + ID_DEFAULT_INCIDENT_MAPPING + ", "
                                         + INCIDENT_SHOW_IMPACT + ", "
                                         + INCIDENT_SHOW_URGENCY + ", "
                                         + PURCHASE_SHOW_STATUS + ", "
                                         + PURCHASE_SHOW_DT_CLOSED + ", "
                                         + PURCHASE_SHOW_REQUESTED_BY + ", "
                                         + PURCHASE_SHOW_FOR + ", "
                                         + PURCHASE_SHOW_BILL_TO + ", "
                                         + PURCHASE_SHOW_APPROVAL_ALERT_BAR + ", "
                                         + PURCHASE_SHOW_ASSETS + ", "
                                         + PURCHASE_SHOW_COMMENTS + ", "
                                         + PURCHASE_SHOW_COST_CENTER + ", "
                                         + PURCHASE_SHOW_JOB_FUNCTION + ", "
                                         + PURCHASE_SHOW_CUSTOM_FIELDS + ", "
                                         + PURCHASE_SHOW_LINE_ITEMS + ", "
                                         + PURCHASE_HISTORY_TYPES_TO_DISPLAY + ", "
                                         + ID_DEFAULT_PURCHASE_STATUS + ", "
                                         + PURCHASE_ASSET_ENABLED + ", "
                                         + PURCHASE_ATTACHMENTS_ENABLED + ", "
                                         + PURCHASE_REQUESTOR_SUBMITTER + ", "
                                         + PURCHASE_SUBMIT_MESSAGE + ", "
                                         + INCIDENT_SHOW_SHORT_DESCRIPTION + ", "
                                         + CHANGE_SHOW_AUDIT_HISTORY + ", "
                                         + CHANGE_SHOW_CORRESPONDENCE_HISTORY + ", "
                                         + CHANGE_SHOW_CUSTOMER_WORK_HISTORY + ", "
                                         + CHANGE_SHOW_GENERIC_CUSTOMER_WORK_HISTORY + ", "
                                         + CHANGE_SHOW_SLA_HISTORY + ", "
                                         + NAVIGATION_LAYOUT + ", "
                                         + HOME_PAGE_COMPONENT_LAYOUT + ", "
                                         + ENABLE_HOME_PAGE_COMPONENT_REPOSITION + ", "
                                         + ENABLE_INCIDENT_PRIORITY_SELECT + ", "
                                         + ENABLE_CHANGE_PRIORITY_SELECT + ", "
                                         + ID_CHANGE_DEFAULT_OWNER + ", "
                                         + ID_CHANGE_DEFAULT_OWNER_GROUP + ", "
                                         + ID_DEFAULT_CHANGE_STATUS + ", "
                                         + ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP + ", "
                                         + ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION + ", "
                                         + CHANGE_ROUTE_METHOD + ", "
                                         + CHANGE_ROUTE_SKILL_LEVEL + ", "
                                         + ID_DEFAULT_CHANGE_MAPPING + ", "
                                         + CHANGE_LOCATION_OVERRIDE_ENABLED + ", "
                                         + ID_DEFAULT_CHANGE_TYPE + ", "
                                         + INCIDENT_SHOW_ALT_NUMBER + ", "
                                         + SERVICE_CONTRACT_SHOW_AUDIT_HISTORY + ", "
                                         + SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY + ", "
                                         + SERVICE_CONTRACT_USE_WITH_INCIDENT + ", "
                                         + SERVICE_CONTRACT_USE_WITH_CHANGE + ", "
                                         + SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS + ", "
                                         + SERVICE_CONTRACT_SHOW_TYPE + ", "
                                         + SERVICE_CONTRACT_SHOW_DURATION + ", "
                                         + SERVICE_CONTRACT_SHOW_COMMENTS + ", "
                                         + SERVICE_CONTRACT_NO_CONTRACT_MESSAGE + ", "
                                         + SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS + ", "
                                         + SERVICE_CONTRACT_DISPLAY_ALT_NUMBER + ", "
                                         + PROBLEM_DISPLAY_ALT_NUMBER + ", "
                                         + CHANGE_DISPLAY_ALT_NUMBER + ", "
                                         + PURCHASE_DISPLAY_ALT_NUMBER + ", "
                                         + CONFIGURATION_ITEM_ENABLED + ", "
                                         + ENABLE_CONFIGURATION_ITEM_SUBMIT + ", "
                                         + PROBLEM_SHOW_CONFIGURATION_ITEMS + ", "
                                         + CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED + ", "
                                         + CHANGE_SHOW_CONFIGURATION_ITEMS + ", "
                                         + INCIDENT_SHOW_ASSIGNEE + ", "
                                         + CHANGE_SHOW_ASSIGNEE + ", "
                                         + INCIDENT_SHOW_SERVICE_CONTRACT + ", "
                                         + CHANGE_SHOW_SERVICE_CONTRACT + ", "
                                         + KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS;

    /// <summary>
    /// Puts the row key in front of the settings list, giving "ID, EUD_ENABLED, EUD_URL, …". The ",
    /// " between them is needed because SUMMARY_COLUMNS has no leading separator.
    /// </summary>
    private const String ALL_COLUMNS = IDENTIFIER + ", " + SUMMARY_COLUMNS;

    /// <summary>
    /// Key, link and value in that order: this comes out as "ID, ID_CONFIG_EUD, ID_STATUS". The
    /// problem, change, purchase and service-contract lists below are built the same way and give
    /// the same string.
    /// </summary>
    private const String INCIDENT_STATUSES_SUMMARY_COLUMNS = INCIDENT_STATUSES_ID
                                                      + ", " + INCIDENT_STATUSES_ID_CONFIG_EUD
                                                      + ", " + INCIDENT_STATUSES_ID_STATUS;

    private const String PROBLEM_STATUSES_SUMMARY_COLUMNS = PROBLEM_STATUSES_ID
                                                      + ", " + PROBLEM_STATUSES_ID_CONFIG_EUD
                                                      + ", " + PROBLEM_STATUSES_ID_STATUS;
    private const String CHANGE_STATUSES_SUMMARY_COLUMNS = CHANGE_STATUSES_ID
                                                      + ", " + CHANGE_STATUSES_ID_CONFIG_EUD
                                                      + ", " + CHANGE_STATUSES_ID_STATUS;

    private const String PURCHASE_STATUSES_SUMMARY_COLUMNS = PURCHASE_STATUSES_ID
                                                      + ", " + PURCHASE_STATUSES_ID_CONFIG_EUD
                                                      + ", " + PURCHASE_STATUSES_ID_STATUS;

    private const String SERVICE_CONTRACT_STATUSES_SUMMARY_COLUMNS = SERVICE_CONTRACT_STATUSES_ID
                                                      + ", " + SERVICE_CONTRACT_STATUSES_ID_CONFIG_EUD
                                                      + ", " + SERVICE_CONTRACT_STATUSES_ID_STATUS;

    /// <summary>
    /// Built the same way as the status lists, but with a different value column: this comes out as
    /// "ID, ID_CONFIG_EUD, ID_LOCATION", and the change-side list below gives the same string.
    /// </summary>
    private const String REP_LOCATIONS_SUMMARY_COLUMNS = REP_LOCATIONS_ID
                                                      + ", " + REP_LOCATIONS_ID_CONFIG_EUD
                                                      + ", " + REP_LOCATIONS_ID_STATUS;
    private const String CHANGE_REP_LOCATIONS_SUMMARY_COLUMNS = CHANGE_REP_LOCATIONS_ID
                                                      + ", " + CHANGE_REP_LOCATIONS_ID_CONFIG_EUD
                                                      + ", " + CHANGE_REP_LOCATIONS_ID_STATUS;

    private const String INCIDENT_STATUSES_ALL_COLUMNS = INCIDENT_STATUSES_ID
                                                      + ", " + INCIDENT_STATUSES_ID
                                                      + ", " + INCIDENT_STATUSES_ID_CONFIG_EUD
                                                      + ", " + INCIDENT_STATUSES_ID_STATUS;

    private const String PROBLEM_STATUSES_ALL_COLUMNS = PROBLEM_STATUSES_ID
                                                      + ", " + PROBLEM_STATUSES_ID
                                                      + ", " + PROBLEM_STATUSES_ID_CONFIG_EUD
                                                      + ", " + PROBLEM_STATUSES_ID_STATUS;
    private const String CHANGE_STATUSES_ALL_COLUMNS = CHANGE_STATUSES_ID
                                                      + ", " + CHANGE_STATUSES_ID
                                                      + ", " + CHANGE_STATUSES_ID_CONFIG_EUD
                                                      + ", " + CHANGE_STATUSES_ID_STATUS;
    private const String PURCHASE_STATUSES_ALL_COLUMNS = PURCHASE_STATUSES_ID
                                                      + ", " + PURCHASE_STATUSES_ID
                                                      + ", " + PURCHASE_STATUSES_ID_CONFIG_EUD
                                                      + ", " + PURCHASE_STATUSES_ID_STATUS;
    private const String SERVICE_CONTRACT_STATUSES_ALL_COLUMNS = SERVICE_CONTRACT_STATUSES_ID
                                                      + ", " + SERVICE_CONTRACT_STATUSES_ID
                                                      + ", " + SERVICE_CONTRACT_STATUSES_ID_CONFIG_EUD
                                                      + ", " + SERVICE_CONTRACT_STATUSES_ID_STATUS;
    private const String REP_LOCATIONS_ALL_COLUMNS = REP_LOCATIONS_ID
                                                      + ", " + REP_LOCATIONS_ID
                                                      + ", " + REP_LOCATIONS_ID_CONFIG_EUD
                                                      + ", " + REP_LOCATIONS_ID_STATUS;
    private const String CHANGE_REP_LOCATIONS_ALL_COLUMNS = CHANGE_REP_LOCATIONS_ID
                                                      + ", " + CHANGE_REP_LOCATIONS_ID
                                                      + ", " + CHANGE_REP_LOCATIONS_ID_CONFIG_EUD
                                                      + ", " + CHANGE_REP_LOCATIONS_ID_STATUS;

    /// <summary>
    /// Has no ID column at all. It names only the configuration link and the group, giving
    /// "ID_CONFIG_EUD, ID_GROUP".
    /// </summary>
    private const String EUD_GROUP_PERMISSIONS_ALL_COLUMNS = EUD_GROUP_PERMISSIONS_ID_CONFIG_EUD
                                                      + ", " + EUD_GROUP_PERMISSIONS_ID_GROUP;
    #endregion

  }
}
