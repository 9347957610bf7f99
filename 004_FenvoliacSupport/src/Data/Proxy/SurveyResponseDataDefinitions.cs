/*
 * Names the RESPONSE table, whose RESPONSE column has the same name as the table; each row also
 * carries ID_REQUEST, ID_SURVEY and ID_QUESTION.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SurveyResponseDataDefinitions
	{
		
		public const string TABLE = "RESPONSE";
		
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_REQUEST = "ID_REQUEST";
		public const string FIELD_ID_SURVEY = "ID_SURVEY";
		public const string FIELD_ID_QUESTION = "ID_QUESTION";
		public const string FIELD_RESPONSE = "RESPONSE";
		public const string FIELD_DT_SUBMITTED = "DT_SUBMITTED";

    }
}
