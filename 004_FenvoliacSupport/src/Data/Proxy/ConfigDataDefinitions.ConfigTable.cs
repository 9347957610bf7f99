/*
 * Holds the CONFIG table name and its column names as public const strings, so query and reader
 * code can refer to columns by symbol instead of by literal. The struct is partial, so other files
 * may add members to the same type, but this part declares only constants. C# copies const values
 * into each calling assembly at compile time, so a changed value reaches callers only once they
 * are rebuilt. Each string must match the real database column exactly.
 */
using System.Web.Configuration;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for ConfigProxy.
	/// </summary>
	public partial struct ConfigDataDefinitions
	{
		/// <summary>
		/// Table name to pair with the FIELD_ constants below; a column name from here used with
		/// another table's name still compiles, so only the caller keeps the pairing right.
		/// </summary>
		public const string TABLE = "CONFIG";
		public const string FIELD_DISPLAY_COMPANY = "DISPLAY_COMPANY";
		public const string FIELD_DISPLAY_CATEGORY = "DISPLAY_CATEGORY";
		public const string FIELD_SHOW_ANNOUNCEMENT = "SHOW_ANNOUNCEMENT";
		public const string FIELD_ANNOUNCEMENT_TEXT = "ANNOUNCEMENT_TEXT";
		public const string FIELD_DISPLAY_TAB_UPDATE_STATUS = "DISPLAY_TAB_UPDATE_STATUS";
		public const string FIELD_SHOW_UPDATE_BUTTON = "SHOW_UPDATE_BUTTON";
		public const string FIELD_DATE_STYLE = "DATE_STYLE";
		public const string FIELD_SHOW_24_TIME = "SHOW_24_TIME";
		public const string FIELD_WH_URL = "WH_URL";
		public const string FIELD_DISPLAY_SENDER = "DISPLAY_SENDER";
		public const string FIELD_DISPLAY_CUSTOMER = "DISPLAY_CUSTOMER";
		public const string FIELD_ALLOW_ATH_SENDER_DELETE= "ALLOW_ATH_SENDER_DELETE";
		/// <summary>
		/// The constant name and the column text differ: code using FIELD_ADVANCED_SEARCH_TARGET
		/// reads and writes the QUICK_SEARCH_TARGET column, so a text search of queries has to look
		/// for the latter.
		/// </summary>
		public const string FIELD_ADVANCED_SEARCH_TARGET = "QUICK_SEARCH_TARGET";
		/// <summary>
		/// Likewise FIELD_SEARCH_MODE resolves to the USE_SMART_SEARCH column.
		/// </summary>
		public const string FIELD_SEARCH_MODE = "USE_SMART_SEARCH";
		/// <summary>
		/// KB_PROB_MIN through KB_RESOLUTION_MAX name two MIN and MAX column pairs; nothing in this
		/// struct relates the values within a pair.
		/// </summary>
		public const string FIELD_KB_PROB_MIN = "KB_PROB_MIN";
		public const string FIELD_KB_PROB_MAX = "KB_PROB_MAX";
		public const string FIELD_KB_RESOLUTION_MIN = "KB_RESOLUTION_MIN";
		public const string FIELD_KB_RESOLUTION_MAX = "KB_RESOLUTION_MAX";
		public const string FIELD_DIAGNOSIS_CHARACTER_LIMIT = "DIAGNOSIS_CHARACTER_LIMIT";
		public const string FIELD_LOGO_URL = "LOGO_URL";
		public const string FIELD_LOGO_LINK_URL = "LOGO_LINK_URL";
		public const string FIELD_DEFAULT_PASSWORD = "DEFAULT_PASSWORD";
		public const string FIELD_DT_DEFAULT_APPROVED = "DT_DEFAULT_APPROVED";
		/// <summary>
		/// The constant name ends in EMAIL, but the column is WEB_SERVICE_FROM_ADDRESS.
		/// </summary>
		public const string FIELD_WEB_SERVICE_FROM_EMAIL = "WEB_SERVICE_FROM_ADDRESS";
		public const string FIELD_POP3_USERNAME = "POP3_USERNAME";
		public const string FIELD_POP3_SERVER = "POP3_SERVER";
		/// <summary>
		/// The POP3 and SMTP connect-type constants shorten the name, while their columns spell out
		/// CONNECTION_TYPE.
		/// </summary>
		public const string FIELD_POP3_CONNECT_TYPE = "POP3_CONNECTION_TYPE";
		public const string FIELD_SMTP_USERNAME = "SMTP_USERNAME";
		public const string FIELD_SMTP_SERVER = "SMTP_SERVER";
		public const string FIELD_SMTP_PORT = "SMTP_PORT";
		public const string FIELD_SMTP_CONNECT_TYPE = "SMTP_CONNECTION_TYPE";
		public const string FIELD_MAIL_LANGUAGE = "MAIL_LANGUAGE";
		public const string FIELD_TNA_REQUIRES_LOGIN = "TNA_REQUIRES_LOGIN";
		public const string FIELD_DAYS_UNTIL_THREAD_IS_COLD = "DAYS_UNTIL_THREAD_IS_COLD";
		public const string FIELD_COLUMNS_AFFECTED_BY_STATUS = "COLUMNS_AFFECTED_BY_STATUS";
		public const string FIELD_EMAIL_COUNT = "EMAIL_COUNT";
		public const string FIELD_DEFAULT_ROUTE_METHOD = "DEFAULT_ROUTE_METHOD";
		public const string FIELD_DEFAULT_TITLE_BAR_TEXT = "DEFAULT_TITLE_BAR_TEXT";
		public const string FIELD_LOAD_BALANCED_ROUTE_LOCATION_ID = "LOAD_BALANCED_ROUTE_LOCATION_ID";
		public const string FIELD_LOAD_BALANCED_ROUTE_GROUP_ID = "LOAD_BALANCED_ROUTE_GROUP_ID";
		/// <summary>
		/// DEFAULT_OWNER_ID and DEFAULT_OWNER_GROUP_ID put ID last, whereas
		/// ConfigEUDDataDefinitions uses ID_ prefixed names such as ID_DEFAULT_OWNER, so the
		/// strings cannot be swapped between the two tables.
		/// </summary>
		public const string FIELD_DEFAULT_OWNER_ID = "DEFAULT_OWNER_ID";
		public const string FIELD_DEFAULT_OWNER_GROUP_ID = "DEFAULT_OWNER_GROUP_ID";
		public const string FIELD_ROUTE_SKILL_LEVEL = "ROUTE_SKILL_LEVEL";
		public const string FIELD_HANDOFF_REQUIRES_LOGIN = "HANDOFF_REQUIRES_LOGIN";
		public const string FIELD_DEFAULT_LIST_DISPLAY_OPTION = "DEFAULT_LIST_DISPLAY_OPTION";
		public const string FIELD_DEFAULT_TARGET_ID_FOR_LIST_DISPLAY_OPTION = "DEFAULT_TARGET_ID_FOR_LIST_DISPLAY_OPTION";
		/// <summary>
		/// This, the two FORGOT_ constants and ROUTE_SKILL_LEVEL above use the same column text as
		/// constants in ConfigEUDDataDefinitions, so only the TABLE constant used with them decides
		/// which table a query reaches.
		/// </summary>
		public const string FIELD_SHOW_FORGOT_PASSWORD_LINK = "SHOW_FORGOT_PASSWORD_LINK";
		public const string FIELD_HISTORY_MAX_ENTRY_SIZE_KILO_BYTES = "HISTORY_MAX_ENTRY_SIZE_KILO_BYTES";
		public const string FIELD_HISTORY_MAX_SIZE = "HISTORY_MAX_SIZE";
		public const string FIELD_HISTORY_MAX_AGE_TYPE = "HISTORY_MAX_AGE_TYPE";
		public const string FIELD_HISTORY_MAX_AGE = "HISTORY_MAX_AGE";
		public const string FIELD_HISTORY_CONFIGURATION = "HISTORY_CONFIGURATION";
		public const string FIELD_INCIDENT_DETAIL_CONFIGURATION = "INCIDENT_DETAIL_CONFIGURATION";
		public const string FIELD_RSS_ENABLED = "RSS_ENABLED";
		public const string FIELD_RSS_REFRESH_RATE = "RSS_REFRESH_RATE";
		public const string FIELD_MAX_LOCATION_IN_NAVIGATION = "MAX_LOCATION_IN_NAVIGATION";
		public const string FIELD_MAX_CUSTOMER_IN_NAVIGATION = "MAX_CUSTOMER_IN_NAVIGATION";
		public const string FIELD_EUD_PAGE_TITLE = "EUD_PAGE_TITLE";
		public const string FIELD_FORGOT_LOGIN_TEMPLATE_ID = "FORGOT_LOGIN_TEMPLATE_ID";
		public const string FIELD_FORGOT_PASSWORD_EMAIL_EXPIRATION = "FORGOT_PASSWORD_EMAIL_EXPIRATION";
		public const string FIELD_PRIORITY_ALGORITHM = "PRIORITY_ALGORITHM";
		public const string FIELD_SHOW_ASSET_TYPE_IN_LOOKUP = "SHOW_ASSET_TYPE_IN_LOOKUP";
		public const string FIELD_SHOW_ASSET_PROFILE_IN_LOOKUP = "SHOW_ASSET_PROFILE_IN_LOOKUP";
		public const string FIELD_DEFAULT_ANNOUNCEMENT = "DEFAULT_ANNOUNCEMENT";
		public const string FIELD_SKIN_COLOR = "SKIN_COLOR";
		public const string FIELD_CAN_MODIFY_DIAGNOSIS = "CAN_MODIFY_DIAGNOSIS";
		public const string FIELD_CUSTOMER_EMAIL_DISPLAY = "CUSTOMER_EMAIL_DISPLAY";
		public const string FIELD_QUEUE_CUSTOMER_EMAIL = "QUEUE_CUSTOMER_EMAIL";
		public const string FIELD_QUEUE_OWNER_EMAIL = "QUEUE_OWNER_EMAIL";
		public const string FIELD_INCIDENT_BALANCE_COUNT = "INCIDENT_BALANCE_COUNT";
		public const string FIELD_INCIDENT_AUTO_BALANCE = "INCIDENT_AUTO_BALANCE";
		public const string FIELD_DEFAULT_EMAIL_ADDRESS = "DEFAULT_EMAIL_ADDRESS";
		public const string FIELD_EMAIL_REGULAR_EXPRESSION = "EMAIL_REGULAR_EXPRESSION";
		public const string FIELD_NON_APPROVED_COLOR = "NON_APPROVED_COLOR";
	}
}
