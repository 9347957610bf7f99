
/*
 * Declares the CUSTOMER_ATTACHMENTS table name and its column names: the FILE_NAME, FILE_TYPE,
 * FILE_SIZE and FILE_DATA columns shared with other attachment tables, plus CUSTOMER_GUID.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CustomerAttachmentDataDefinitions
	{
		public const string TABLE = "CUSTOMER_ATTACHMENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_FILE_TYPE = "FILE_TYPE";
		public const string FIELD_FILE_SIZE = "FILE_SIZE";
		public const string FIELD_FILE_DATA = "FILE_DATA";
		public const string FIELD_CUSTOMER_GUID = "CUSTOMER_GUID";
	}
}
