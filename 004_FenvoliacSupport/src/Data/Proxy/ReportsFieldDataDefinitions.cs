/*
 * Names the REPORTS table and its columns as const strings.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct ReportsFieldDataDefinitions
	{
		public const string TABLE = "REPORTS";

		public const string FIELD_ID = "ID";
		public const string FIELD_TITLE = "TITLE";
		public const string FIELD_RPT_PATH = "RPT_PATH";
		/// <summary>
		/// Constant and column names differ here: FIELD_REPORT_GROUP is ID_REPORT_GROUP, and
		/// FIELD_DATABASE is DATABASE_NAME.
		/// </summary>
		public const string FIELD_REPORT_GROUP = "ID_REPORT_GROUP";
		public const string FIELD_USE_CSUPPORT = "USE_CSUPPORT";
		public const string FIELD_SERVER = "SERVER";
		public const string FIELD_DATABASE = "DATABASE_NAME";
		public const string FIELD_USER_NAME = "USER_NAME";
		public const string FIELD_PASSWORD = "PASSWORD";
		public const string FIELD_USE_PERMISSIONS = "USE_PERMISSIONS";
		/// <summary>
		/// FIELD_REQ_BOTH maps to the column REQ_GROUP_AND_LOCATION.
		/// </summary>
		public const string FIELD_REQ_BOTH = "REQ_GROUP_AND_LOCATION";
	}
}
