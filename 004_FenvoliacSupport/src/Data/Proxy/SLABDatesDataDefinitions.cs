/*
 * Names the SLA_BLOCK_DATES table, whose rows are an ID and a DATE.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SLABDatesDataDefinitions
	{
		public const string TABLE = "SLA_BLOCK_DATES";

		public const string FIELD_ID = "ID";
		public const string FIELD_DATE = "DATE";
	}
}
