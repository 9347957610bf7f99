
/*
 * Declares the CONFIG_ARCHIVE_INCIDENT_STATUSES table name and its ID, ID_STATUS and ID_CONFIG
 * column names as constants for query code.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for ConfigIncidentStatusesToArchiveProxy.
	/// </summary>
	public struct ConfigIncidnetStatusesToArchiveDataDefinitions
	{
		public const string TABLE = "CONFIG_ARCHIVE_INCIDENT_STATUSES";
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_STATUS = "ID_STATUS";
		public const string FIELD_ID_CONFIG = "ID_CONFIG";
	}
}
