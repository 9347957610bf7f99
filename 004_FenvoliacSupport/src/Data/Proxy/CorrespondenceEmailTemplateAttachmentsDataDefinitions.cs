
/*
 * Declares the EMAIL_ATTACHMENT_TEMPLATE table name and its column names, which repeat the file
 * columns of EMAIL_ATTACHMENTS.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CorrespondenceEmailTemplateAttachmentsDataDefinitions
	{
		public const string TABLE = "EMAIL_ATTACHMENT_TEMPLATE";
		public const string FIELD_ID = "ID";
		public const string FIELD_FILE_NAME = "FILE_NAME";
		public const string FIELD_FILE_TYPE = "FILE_TYPE";
		public const string FIELD_FILE_SIZE = "FILE_SIZE";
		public const string FIELD_FILE_DATA = "FILE_DATA";
		/// <summary>
		/// Despite the constant name FIELD_EMAIL_GUID, the column here is TEMPLATE_GUID.
		/// </summary>
		public const string FIELD_EMAIL_GUID = "TEMPLATE_GUID";
	}
}
