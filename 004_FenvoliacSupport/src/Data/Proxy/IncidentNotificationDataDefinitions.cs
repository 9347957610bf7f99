
/*
 * Declares the INCIDENT_NOTIFY_QUEUE table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for IncidentNotificationProxy.
	/// </summary>
	public struct IncidentNotificationDataDefinitions
	{
		public const string TABLE = "INCIDENT_NOTIFY_QUEUE";
		public const string FIELD_ID = "ID";
		public const string FIELD_TARGET_ID = "ID_TARGET";
		public const string FIELD_TYPE = "TYPE";
		public const string FIELD_DATE_CREATED = "DT_CREATED";
		public const string FIELD_AUTHOR_ID = "ID_AUTHOR";
		/// <summary>
		/// The assignee constants resolve to ID_REP_CURRENT and ID_REP_PREVIOUS, while the matching
		/// INCIDENTS constants give ID_ASSIGNEE and ID_ASSIGNEE_OLD.
		/// </summary>
		public const string FIELD_ASSIGNEE_ID = "ID_REP_CURRENT";
		public const string FIELD_PREV_ASSIGNEE_ID = "ID_REP_PREVIOUS";
		public const string FIELD_CUSTOMER_ID = "ID_CUSTOMER";
		public const string FIELD_CATEGORY_ID = "ID_CATEGORY";
		public const string FIELD_MESSAGE = "MESSAGE";
		/// <summary>
		/// The INC_ prefixed columns use their own names and reuse no INCIDENTS column text; for
		/// example, this table has INC_NUMBER where INCIDENTS has NUMBER.
		/// </summary>
		public const string FIELD_INC_PRIORITY = "INC_PRIORITY";
		public const string FIELD_INC_NUMBER = "INC_NUMBER";
		public const string FIELD_DATE_INC_OPENED = "DT_INC_OPENED";
		public const string FIELD_INC_DESCRIPTION = "INC_DESCRIPTION";
		public const string FIELD_INC_RESOLUTION = "INC_RESOLUTION";
		public const string FIELD_CURRENT_USER_ID = "ID_CURRENT_USER";
	}
}
