/*
 * Names the REPORT_PERMISSIONS table, whose rows link an ID_REPORT to an ID_REP_GROUP and an
 * ID_REP_LOCATION.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct ReportPermissionsFieldDataDefinitions
	{
		public const string TABLE = "REPORT_PERMISSIONS";

		public const string FIELD_ID = "ID";
		public const string FIELD_ID_REPORT = "ID_REPORT";
		public const string FIELD_ID_REP_GROUP = "ID_REP_GROUP";
		public const string FIELD_ID_REP_LOCATION = "ID_REP_LOCATION";
	}
}
