
/*
 * Declares the EMAIL_RECIPIENTS table name and its column names as constants; recipient rows name
 * the message by an ID_EMAIL_MESSAGE column, while the attachment tables use a GUID column.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CorrespondenceEmailRecipientsDataDefinitions
	{
		public const string TABLE = "EMAIL_RECIPIENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_RECIPIENT = "RECIPIENT";
		public const string FIELD_RECIPIENT_TYPE = "RECIPIENT_TYPE";
		public const string FIELD_ID_EMAIL_MESSAGE = "ID_EMAIL_MESSAGE";
		public const string FIELD_ID_CUSTOMER = "ID_CUSTOMER";
		public const string FIELD_RELATED_TO = "RELATED_TO";
	}
}
