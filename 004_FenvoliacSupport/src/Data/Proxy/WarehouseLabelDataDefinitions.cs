
/*
 * Declares the WH_LABELS table name and its ID, LABEL and ID_WH column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct WarehouseLabelDataDefinitions
	{
		public const string TABLE = "WH_LABELS";
		public const string FIELD_ID = "ID";
		public const string FIELD_LABEL = "LABEL";
		public const string FIELD_ID_WAREHOUSE = "ID_WH";
	}
}
