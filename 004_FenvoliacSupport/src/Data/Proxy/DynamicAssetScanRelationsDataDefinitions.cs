
/*
 * Declares the DYNAMIC_ASSET_SCAN_RELATIONS table name with ID, ID_SCAN, ASSET_GUID and
 * INCIDENT_NUMBER column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct DynamicAssetScanRelationsDataDefinitions
	{
		public const string TABLE = "DYNAMIC_ASSET_SCAN_RELATIONS";
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_SCAN = "ID_SCAN";
		public const string FIELD_ASSET_GUID = "ASSET_GUID";
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
	}
}
