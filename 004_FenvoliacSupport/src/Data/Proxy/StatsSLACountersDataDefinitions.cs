/*
 * Names the STATS_SLA_COUNTERS table, whose rows tie an ID_INCIDENT to an ID_STATUS, a PRIORITY
 * and an ID_REP, with an UPDATED time and a MINUTES count.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct StatsSLACountersDataDefinitions
	{
		public const string TABLE = "STATS_SLA_COUNTERS";

		public const string FIELD_ID = "ID";
		public const string FIELD_ID_INCIDENT = "ID_INCIDENT";
		public const string FIELD_ID_STATUS = "ID_STATUS";
		public const string FIELD_PRIORITY = "PRIORITY";
		public const string FIELD_ID_REP = "ID_REP";
		public const string FIELD_UPDATED = "UPDATED";
		public const string FIELD_MINUTES = "MINUTES";

    }
}
