/*
 * Names the SLA table and its many columns as const strings. The columns fall into groups:
 * identity and type settings, NOTIFY_ON event columns, threshold and warning settings for four AR
 * levels and four IP levels, closure settings, and a start and end time for each weekday. Every
 * threshold or warning column has a matching NOTIFY_LIST column next to it.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SLADataDefinitions
	{
		public const string TABLE = "SLA";

		public const string FIELD_ID = "ID";
		public const string FIELD_SLA_NAME = "SLA_NAME";
		public const string FIELD_SLA_IS_DEFAULT = "SLA_IS_DEFAULT";
		public const string FIELD_REQUIRE_APPROVAL = "REQUIRE_APPROVAL";
		public const string FIELD_TYPE = "TYPE";
		public const string FIELD_AR_ROUTING_TYPE = "AR_ROUTING_TYPE";
		/// <summary>
		/// DAYS_ENABLED is a single column, not one per day; the hours for each day are the
		/// separate TIME_START and TIME_END columns at the end.
		/// </summary>
		public const string FIELD_DAYS_ENABLED = "DAYS_ENABLED";
		/// <summary>
		/// There is one NOTIFY_ON column per event: REP_CREATE, CUST_CREATE, EMAIL_RECEIVE, REOPEN,
		/// ROUTE and CUST_HISTORY_ADD. NOTIFY_ON_CLOSE sits further down with the close settings.
		/// </summary>
		public const string FIELD_NOTIFY_ON_REP_CREATE = "NOTIFY_ON_REP_CREATE";
		public const string FIELD_NOTIFY_ON_CUST_CREATE = "NOTIFY_ON_CUST_CREATE";
		public const string FIELD_NOTIFY_ON_EMAIL_RECEIVE = "NOTIFY_ON_EMAIL_RECEIVE";
		public const string FIELD_NOTIFY_ON_REOPEN = "NOTIFY_ON_REOPEN";
		public const string FIELD_NOTIFY_ON_ROUTE = "NOTIFY_ON_ROUTE";
		public const string FIELD_NOTIFY_ON_CUST_HISTORY_ADD = "NOTIFY_ON_CUST_HISTORY_ADD";
		/// <summary>
		/// AR1 to AR4 and IP1 to IP4 each get an EXCEED_THRESH column and an EXCEED_NOTIFY_LIST
		/// column, eight pairs in all, built from prefix, level and suffix. For example, level 3 of
		/// AR gives AR3_EXCEED_THRESH and AR3_EXCEED_NOTIFY_LIST.
		/// </summary>
		public const string FIELD_AR1_EXCEED_THRESH = "AR1_EXCEED_THRESH";
		public const string FIELD_AR1_EXCEED_NOTIFY_LIST = "AR1_EXCEED_NOTIFY_LIST";
		public const string FIELD_AR2_EXCEED_THRESH = "AR2_EXCEED_THRESH";
		public const string FIELD_AR2_EXCEED_NOTIFY_LIST = "AR2_EXCEED_NOTIFY_LIST";
		public const string FIELD_AR3_EXCEED_THRESH = "AR3_EXCEED_THRESH";
		public const string FIELD_AR3_EXCEED_NOTIFY_LIST = "AR3_EXCEED_NOTIFY_LIST";
		public const string FIELD_AR4_EXCEED_THRESH = "AR4_EXCEED_THRESH";
		public const string FIELD_AR4_EXCEED_NOTIFY_LIST = "AR4_EXCEED_NOTIFY_LIST";
		public const string FIELD_IP1_EXCEED_THRESH = "IP1_EXCEED_THRESH";
		public const string FIELD_IP1_EXCEED_NOTIFY_LIST = "IP1_EXCEED_NOTIFY_LIST";
		public const string FIELD_IP2_EXCEED_THRESH = "IP2_EXCEED_THRESH";
		public const string FIELD_IP2_EXCEED_NOTIFY_LIST = "IP2_EXCEED_NOTIFY_LIST";
		public const string FIELD_IP3_EXCEED_THRESH = "IP3_EXCEED_THRESH";
		public const string FIELD_IP3_EXCEED_NOTIFY_LIST = "IP3_EXCEED_NOTIFY_LIST";
		public const string FIELD_IP4_EXCEED_THRESH = "IP4_EXCEED_THRESH";
		public const string FIELD_IP4_EXCEED_NOTIFY_LIST = "IP4_EXCEED_NOTIFY_LIST";
		/// <summary>
		/// The WARNING_INTERVAL and WARNING_NOTIFY_LIST pairs repeat the same eight prefixes, so
		/// each level has four columns. AR2, for example, uses AR2_EXCEED_THRESH,
		/// AR2_EXCEED_NOTIFY_LIST, AR2_WARNING_INTERVAL and AR2_WARNING_NOTIFY_LIST.
		/// </summary>
		public const string FIELD_AR1_WARNING_INTERVAL = "AR1_WARNING_INTERVAL";
		public const string FIELD_AR1_WARNING_NOTIFY_LIST = "AR1_WARNING_NOTIFY_LIST";
		public const string FIELD_AR2_WARNING_INTERVAL = "AR2_WARNING_INTERVAL";
		public const string FIELD_AR2_WARNING_NOTIFY_LIST = "AR2_WARNING_NOTIFY_LIST";
		public const string FIELD_AR3_WARNING_INTERVAL = "AR3_WARNING_INTERVAL";
		public const string FIELD_AR3_WARNING_NOTIFY_LIST = "AR3_WARNING_NOTIFY_LIST";
		public const string FIELD_AR4_WARNING_INTERVAL = "AR4_WARNING_INTERVAL";
		public const string FIELD_AR4_WARNING_NOTIFY_LIST = "AR4_WARNING_NOTIFY_LIST";
		public const string FIELD_IP1_WARNING_INTERVAL = "IP1_WARNING_INTERVAL";
		public const string FIELD_IP1_WARNING_NOTIFY_LIST = "IP1_WARNING_NOTIFY_LIST";
		public const string FIELD_IP2_WARNING_INTERVAL = "IP2_WARNING_INTERVAL";
		public const string FIELD_IP2_WARNING_NOTIFY_LIST = "IP2_WARNING_NOTIFY_LIST";
		public const string FIELD_IP3_WARNING_INTERVAL = "IP3_WARNING_INTERVAL";
		public const string FIELD_IP3_WARNING_NOTIFY_LIST = "IP3_WARNING_NOTIFY_LIST";
		public const string FIELD_IP4_WARNING_INTERVAL = "IP4_WARNING_INTERVAL";
		public const string FIELD_IP4_WARNING_NOTIFY_LIST = "IP4_WARNING_NOTIFY_LIST";
		/// <summary>
		/// IP4_MAX_TIMESTAMP is the only MAX_TIMESTAMP column; no other IP level and no AR level
		/// has one.
		/// </summary>
		public const string FIELD_IP4_MAX_TIMESTAMP = "IP4_MAX_TIMESTAMP";
		/// <summary>
		/// The CLOSE columns repeat the threshold, warning and notify-list pattern for closure,
		/// with NOTIFY_ON_CLOSE and SEND_CLOSE_RES_TO_CUST alongside them.
		/// </summary>
		public const string FIELD_NOTIFY_ON_CLOSE = "NOTIFY_ON_CLOSE";
		public const string FIELD_CLOSE_EXCEED_THRESH = "CLOSE_EXCEED_THRESH";
		public const string FIELD_CLOSE_EXCEED_NOTIFY_LIST = "CLOSE_EXCEED_NOTIFY_LIST";
		public const string FIELD_CLOSE_WARNING_INTERVAL = "CLOSE_WARNING_INTERVAL";
		public const string FIELD_CLOSE_WARNING_NOTIFY_LIST = "CLOSE_WARNING_NOTIFY_LIST";
		public const string FIELD_SEND_CLOSE_RES_TO_CUST = "SEND_CLOSE_RES_TO_CUST";
		/// <summary>
		/// Each weekday from SUN to SAT has a TIME_START and a TIME_END column, fourteen columns in
		/// all.
		/// </summary>
		public const string FIELD_SUN_TIME_START = "SUN_TIME_START";
		public const string FIELD_SUN_TIME_END = "SUN_TIME_END";
		public const string FIELD_MON_TIME_START = "MON_TIME_START";
		public const string FIELD_MON_TIME_END = "MON_TIME_END";
		public const string FIELD_TUE_TIME_START = "TUE_TIME_START";
		public const string FIELD_TUE_TIME_END = "TUE_TIME_END";
		/// <summary>
		/// FIELD_FIELD_WED_TIME_START and FIELD_WED_TIME_START both hold WED_TIME_START, so either
		/// name reads the same column; changing one string leaves the other as it was.
		/// </summary>
		public const string FIELD_FIELD_WED_TIME_START = "WED_TIME_START";
		public const string FIELD_WED_TIME_START = "WED_TIME_START";
		public const string FIELD_WED_TIME_END = "WED_TIME_END";
		public const string FIELD_THU_TIME_START = "THU_TIME_START";
		public const string FIELD_THU_TIME_END = "THU_TIME_END";
		public const string FIELD_FRI_TIME_START = "FRI_TIME_START";
		public const string FIELD_FRI_TIME_END = "FRI_TIME_END";
		public const string FIELD_SAT_TIME_START = "SAT_TIME_START";
		public const string FIELD_SAT_TIME_END = "SAT_TIME_END";
    }
}
