/*
 * Names the REPORT_GROUPS columns; FIELD_POSITION maps to the shorter column POS.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct ReportGroupsFieldDataDefinitions
	{
		public const string TABLE = "REPORT_GROUPS";

		public const string FIELD_ID = "ID";
		public const string FIELD_POSITION = "POS";
		public const string FIELD_LABEL = "LABEL";
	}
}
