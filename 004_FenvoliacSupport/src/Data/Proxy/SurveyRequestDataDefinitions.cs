/*
 * Names the survey request columns; the TABLE constant holds just REQUEST, with no survey prefix.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SurveyRequestDataDefinitions
	{
		
		public const string TABLE = "REQUEST";
		
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_SURVEY = "ID_SURVEY";
		public const string FIELD_ID_RECIPIENT = "ID_RECIPIENT";
		public const string FIELD_ID_SENDER = "ID_SENDER";
		public const string FIELD_UNID = "UNID";
		/// <summary>
		/// INCIDENT_NUMBER is a column of its own beside ID_RECIPIENT and ID_SENDER, and DT_SENT
		/// and DT_SUBMITTED are two distinct dates.
		/// </summary>
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
		public const string FIELD_METHOD = "METHOD";
		public const string FIELD_DT_SENT = "DT_SENT";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		public const string FIELD_DT_SUBMITTED = "DT_SUBMITTED";
	}
}
