
/*
 * Declares the TNA_REQUEST_FILES table name with ID, FILE_NAME, DESCRIPTION and ID_TNA_REQUEST
 * column names; its description column is spelled out, unlike TNA_REQUEST's DESCR.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct TnaRequestFilesDataDefinitions
	{
		public const string TABLE = "TNA_REQUEST_FILES";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_DESCRIPTION = "DESCRIPTION";
		public const string FIELD_ID_TNA_REQUEST = "ID_TNA_REQUEST";
	}
}
