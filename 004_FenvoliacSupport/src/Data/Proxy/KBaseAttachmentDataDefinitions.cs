
/*
 * Declares the KBASE_ATTACHMENTS table name and its column names; FIELD_INCIDENT_NUMBER here
 * resolves to KB_NUMBER, not to an incident column.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct KBaseAttachmentDataDefinitions
	{
		public const string TABLE = "KBASE_ATTACHMENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_FILE_TYPE = "FILE_TYPE";
		public const string FIELD_FILE_SIZE = "FILE_SIZE";
		public const string FIELD_FILE_DATA = "FILE_DATA";
		public const string FIELD_INCIDENT_NUMBER = "KB_NUMBER";
	}
}
