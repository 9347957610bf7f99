
/*
 * Declares the CONFIG_EUD table name and its column names as const strings for data-access code to
 * build queries with. The struct has no instance members and is used only through its constants,
 * and each value must match the database column exactly.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for configEUDProxy.
	/// </summary>
	public struct ConfigEUDDataDefinitions
	{
		public const string TABLE = "CONFIG_EUD";
		/// <summary>
		/// Key column of CONFIG_EUD; the status-display and custom-field-access definitions in this
		/// namespace each declare an ID_CONFIG_EUD column.
		/// </summary>
		public const string FIELD_ID = "ID";
		public const string FIELD_EUD_ENABLED = "EUD_ENABLED";
		public const string FIELD_EUD_URL = "EUD_URL";
		public const string FIELD_BANNER_ENABLED = "BANNER_ENABLED";
		public const string FIELD_BANNER_URL = "BANNER_URL";
		public const string FIELD_CONTENT_URL = "CONTENT_URL";
		public const string FIELD_FORCE_AUTHENTICATION = "FORCE_AUTHENTICATION";
		public const string FIELD_CATEGORY_ENABLED = "CATEGORY_ENABLED";
		public const string FIELD_RES_ENABLED = "RES_ENABLED";
		public const string FIELD_WH_ENABLED = "WH_ENABLED";
		public const string FIELD_CUSTOM_ENABLED = "CUSTOM_ENABLED";
		public const string FIELD_STATUS_ENABLED = "STATUS_ENABLED";
		public const string FIELD_PRIORITY_ENABLED = "PRIORITY_ENABLED";
		public const string FIELD_DATE_ENABLED = "DATE_ENABLED";
		public const string FIELD_ASSET_ENABLED = "ASSET_ENABLED";
		public const string FIELD_ATTACHMENTS_ENABLED = "ATTACHMENTS_ENABLED";
		/// <summary>
		/// These ID_ prefixed owner, status and routing columns are spelled differently from
		/// CONFIG's DEFAULT_OWNER_ID style, so neither set of strings works against the other
		/// table.
		/// </summary>
		public const string FIELD_ID_DEFAULT_OWNER = "ID_DEFAULT_OWNER";
		public const string FIELD_ID_DEFAULT_OWNER_GROUP = "ID_DEFAULT_OWNER_GROUP";
		public const string FIELD_ID_DEFAULT_INCIDENT_STATUS = "ID_DEFAULT_INCIDENT_STATUS";
		public const string FIELD_ID_LOAD_BALANCED_ROUTE_LOCATION = "ID_LOAD_BALANCED_ROUTE_LOCATION";
		public const string FIELD_ID_LOAD_BALANCED_ROUTE_GROUP = "ID_LOAD_BALANCED_ROUTE_GROUP";
		public const string FIELD_SUBMIT_MESSAGE = "SUBMIT_MESSAGE";
		public const string FIELD_CREATE_CUSTOMER_ENABLED = "CREATE_CUSTOMER_ENABLED";
		public const string FIELD_OWNER_EMAIL_ENABLED = "OWNER_EMAIL_ENABLED";
		public const string FIELD_CHANGE_UPDATE_ENABLED = "CHANGE_UPDATE_ENABLED";
		public const string FIELD_HOME_PAGE_TITLE = "HOME_PAGE_TITLE";
		public const string FIELD_HOME_PAGE_CONTENT = "HOME_PAGE_CONTENT";
		public const string FIELD_SHOW_HOME_PAGE_HEADLINES = "SHOW_HOME_PAGE_HEADLINES";
		public const string FIELD_SHOW_HOME_PAGE_FAQS = "SHOW_HOME_PAGE_FAQS";
		public const string FIELD_ROUTE_METHOD = "ROUTE_METHOD";
		/// <summary>
		/// This and the three constants below share their column text with constants in
		/// ConfigDataDefinitions; the TABLE constant used alongside them decides which table a
		/// query touches.
		/// </summary>
		public const string FIELD_ROUTE_SKILL_LEVEL = "ROUTE_SKILL_LEVEL";
		public const string FIELD_SHOW_FORGOT_PASSWORD_LINK = "SHOW_FORGOT_PASSWORD_LINK";
		public const string FIELD_FORGOT_LOGIN_TEMPLATE_ID = "FORGOT_LOGIN_TEMPLATE_ID";
		public const string FIELD_FORGOT_PASSWORD_EMAIL_EXPIRATION = "FORGOT_PASSWORD_EMAIL_EXPIRATION";
	}
}
