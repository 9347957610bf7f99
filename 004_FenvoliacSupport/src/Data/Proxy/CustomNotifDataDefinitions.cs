
/*
 * Declares the CUSTOM_NOTIFICATIONS table name and its column names, among them SLA_EVENT_TYPE,
 * RECIPIENTS and DELIV_PRIORITY, as constants for query code.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CustomNotifDataDefinitions
	{
		public const string TABLE = "CUSTOM_NOTIFICATIONS";
		public const string FIELD_ID = "ID";
		public const string FIELD_SLA_EVENT_TYPE = "SLA_EVENT_TYPE";
		public const string FIELD_RECIPIENTS = "RECIPIENTS";
		public const string FIELD_SUBJECT = "SUBJECT";
		public const string FIELD_MESSAGE_TEXT = "MESSAGE_TEXT";
		public const string FIELD_DELIV_PRIORITY = "DELIV_PRIORITY";
		public const string FIELD_INCLUDE_URL = "INCLUDE_URL";
	}
}
