
/*
 * Declares the INCIDENT_ATTACHMENTS table name and its column names; besides the file columns
 * shared with other attachment tables, it adds INCIDENT_NUMBER and DT_CREATED.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct IncidentAttachmentDataDefinitions
	{
		public const string TABLE = "INCIDENT_ATTACHMENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_FILE_TYPE = "FILE_TYPE";
		public const string FIELD_FILE_SIZE = "FILE_SIZE";
		public const string FIELD_FILE_DATA = "FILE_DATA";
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
		public const string FIELD_DT_CREATED = "DT_CREATED";
	}
}
