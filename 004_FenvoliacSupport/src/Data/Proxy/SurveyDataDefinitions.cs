/*
 * Names the SURVEY table and its columns as const strings: author and editor ids, dates, message
 * and expiration text, frequency settings and a set of DISPLAY_INC columns.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SurveyDataDefinitions
	{
		
		public const string TABLE = "SURVEY";
		
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_AUTHOR = "ID_AUTHOR";
		public const string FIELD_ID_EDITOR = "ID_EDITOR";
		/// <summary>
		/// Every date column carries the DT_ prefix in both the constant and the column name; for
		/// example, FIELD_DT_EXPIRE is DT_EXPIRE.
		/// </summary>
		public const string FIELD_DT_ACTIVATED = "DT_ACTIVATED";
		public const string FIELD_DT_CREATED = "DT_CREATED";
		public const string FIELD_DT_EXPIRE = "DT_EXPIRE";
		public const string FIELD_DT_MODIFIED = "DT_MODIFIED";
		public const string FIELD_TITLE = "TITLE";
		public const string FIELD_DESCRIPTION = "DESCRIPTION";
		public const string FIELD_ACTIVE = "ACTIVE";
		public const string FIELD_ANONYMOUS = "ANONYMOUS";
		public const string FIELD_REP_ACCESSIBLE = "REP_ACCESSIBLE";
		public const string FIELD_MESSAGE_BODY = "MESSAGE_BODY";
		public const string FIELD_MESSAGE_SUBJECT = "MESSAGE_SUBJECT";
		public const string FIELD_EXPIRATION_TEXT = "EXPIRATION_TEXT";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		/// <summary>
		/// FREQUENCY_INCIDENT and FREQUENCY_DAY are two separate columns, not one combined value.
		/// </summary>
		public const string FIELD_FREQUENCY_INCIDENT = "FREQUENCY_INCIDENT";
		public const string FIELD_FREQUENCY_DAY = "FREQUENCY_DAY";
		/// <summary>
		/// Each of the eight DISPLAY_INC columns has a constant of the same name with FIELD_ in
		/// front; for example, FIELD_DISPLAY_INC_RES is DISPLAY_INC_RES.
		/// </summary>
		public const string FIELD_DISPLAY_INC_NUMBER = "DISPLAY_INC_NUMBER";
		public const string FIELD_DISPLAY_INC_DT_CREATED = "DISPLAY_INC_DT_CREATED";
		public const string FIELD_DISPLAY_INC_DT_CLOSED = "DISPLAY_INC_DT_CLOSED";
		public const string FIELD_DISPLAY_INC_DESC = "DISPLAY_INC_DESC";
		public const string FIELD_DISPLAY_INC_RES = "DISPLAY_INC_RES";
		public const string FIELD_DISPLAY_INC_CUST_URL = "DISPLAY_INC_CUST_URL";
		public const string FIELD_DISPLAY_INC_REP_URL = "DISPLAY_INC_REP_URL";
		public const string FIELD_DISPLAY_INC_FIELDS_ABOVE_SURVEY = "DISPLAY_INC_FIELDS_ABOVE_SURVEY";

}
}
