
/*
 * Declares the WH_DEFINITIONS table name and its ID, NAME and ACTIVE column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct WarehouseDataDefinitions 
	{
		public const string TABLE = "WH_DEFINITIONS";
		public const string FIELD_ID = "ID";
		public const string FIELD_NAME = "NAME";
		public const string FIELD_ACTIVE = "ACTIVE";
	}
}
