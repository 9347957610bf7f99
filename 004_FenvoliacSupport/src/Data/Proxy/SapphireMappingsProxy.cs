
/*
 * Declares column names for two tables that share the CID, CMID, PID, GID and WID columns. The
 * asset table adds ASSET_ID and ASSET_GUID, and the incident table adds INCIDENT_NUMBER.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region SAPPHIRE_ASSETS

	public struct SapphireAssetDataDefinitions
	{
		public const string TABLE = "SAPPHIRE_DATA_ASSETS";
		public const string FIELD_ID = "ID";
		public const string FIELD_CID = "CID";
		public const string FIELD_CMID = "CMID";
		public const string FIELD_PID = "PID";
		public const string FIELD_GID = "GID";
		public const string FIELD_WID = "WID";
		public const string FIELD_ASSET_ID = "ASSET_ID";
		public const string FIELD_ASSET_GUID = "ASSET_GUID";
	}

	#endregion

	#region SAPPTHIRE_INCIDENTS

	public struct SapphireIncidentDataDefinitions
	{
		public const string TABLE = "SAPPHIRE_DATA_INCIDENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_CID = "CID";
		public const string FIELD_CMID = "CMID";
		public const string FIELD_PID = "PID";
		public const string FIELD_GID = "GID";
		public const string FIELD_WID = "WID";
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
	}

	#endregion
}
