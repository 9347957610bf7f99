
/*
 * Declares the TNA_REQUEST_COMPUTERS table name with its ID, NAME, FILE_PATH and ID_TNA_REQUEST
 * column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct TnaRequestComputersDataDefinitions
	{
		public const string TABLE = "TNA_REQUEST_COMPUTERS";
		public const string FIELD_ID = "ID";
		public const string FIELD_NAME = "NAME";
		public const string FIELD_FILE_PATH = "FILE_PATH";
		public const string FIELD_ID_TNA_REQUEST = "ID_TNA_REQUEST";
	}
}
