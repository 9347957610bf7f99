/*
 * Defines HistoryTypes and the names of five history tables, with one set of column constants
 * declared for all of them, so a query picks a TABLE_ constant and reuses the FIELD_ names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region Enums

	/// <summary>
	/// Apart from IncidentAll at 0, the values are powers of two from 1 to 32, so they can be
	/// combined bitwise: IncidentAudit | IncidentRep gives 5. Without a Flags attribute, ToString
	/// on that combined value prints the number rather than the names.
	/// </summary>
	public enum HistoryTypes 
	{ 
		IncidentAll = 0,
		IncidentAudit = 1,
		IncidentCustomer = 2,
		IncidentRep = 4,
		AssetAudit = 8,
		None = 16,
		IncidentSla = 32
	}

	#endregion

	public struct HistoryDataDefinitions
	{
		public const string TABLE_INCIDENT_AUDIT_HISTORY = "INCIDENT_AUDIT_HISTORY";
		public const string TABLE_INCIDENT_SLA_HISTORY = "INCIDENT_SLA_HISTORY";
		public const string TABLE_CUSTOMER_WORK_HISTORY = "CUSTOMER_WORK_HISTORY";
		public const string TABLE_REP_WORK_HISTORY = "REP_WORK_HISTORY";
		public const string TABLE_ASSET_AUDIT_HISTORY = "ASSET_AUDIT_HISTORY";
		public const string FIELD_ID = "ID";
		public const string FIELD_OWNER_ID = "ID_OWNER";
		public const string FIELD_OWNER_GROUP_ID = "ID_OWNER_GROUP";
		public const string FIELD_DATE_CREATED = "DT_CREATED";
		public const string FIELD_ASSET_ID = "ID_ASSET";
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
		public const string FIELD_ENTRY = "ENTRY";
		public const string FIELD_IS_EDITABLE = "IS_EDITABLE";
		public const string FIELD_TIME_WORKED = "TIME_WORKED";
	}
}
