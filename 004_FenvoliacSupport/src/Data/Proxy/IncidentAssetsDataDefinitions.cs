
/*
 * Declares the INCIDENT_ASSETS table name and its ID, ID_INCIDENT and ID_ASSET column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct IncidentAssetsDataDefinitions
	{
		public const string TABLE = "INCIDENT_ASSETS";
		public const string FIELD_ID = "ID";
		public const string FIELD_INCIDENT_ID = "ID_INCIDENT";
		public const string FIELD_ASSET_ID = "ID_ASSET";
	}
}
