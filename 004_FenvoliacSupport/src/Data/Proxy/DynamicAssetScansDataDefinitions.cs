
/*
 * Declares the DYNAMIC_ASSET_SCANS table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct DynamicAssetScansDataDefinitions
	{
		public const string TABLE = "DYNAMIC_ASSET_SCANS";
		public const string FIELD_ID = "ID";
		public const string FIELD_DT_SCAN = "DT_SCAN";
		public const string FIELD_TITLE = "TITLE";
		public const string FIELD_MACHINE_NAME = "MACHINE_NAME";
		public const string FIELD_ID_REP = "ID_REP";
		/// <summary>
		/// This constant is named FEILD_SCAN, unlike its FIELD_ neighbours, and references must use
		/// that spelling.
		/// </summary>
		public const string FEILD_SCAN = "SCAN";
	}
}
