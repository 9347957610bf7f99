
/*
 * Declares the EMAIL_ATTACHMENTS table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CorrespondenceEmailAttachmentsDataDefinitions
	{
		public const string TABLE = "EMAIL_ATTACHMENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_FILE_TYPE = "FILE_TYPE";
		public const string FIELD_FILE_SIZE = "FILE_SIZE";
		public const string FIELD_FILE_DATA = "FILE_DATA";
		/// <summary>
		/// The constant name and the column text differ; the column is EMAIL_MESSAGE_GUID.
		/// </summary>
		public const string FIELD_EMAIL_GUID = "EMAIL_MESSAGE_GUID";
	}
}
