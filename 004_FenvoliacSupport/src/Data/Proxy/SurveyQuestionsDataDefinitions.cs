/*
 * Names the SURVEY_QUESTIONS table, which links an ID_SURVEY to an ID_QUESTION with a POS column.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SurveyQuestionsDataDefinitions
	{
		
		public const string TABLE = "SURVEY_QUESTIONS";
		
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_SURVEY = "ID_SURVEY";
		public const string FIELD_ID_QUESTION = "ID_QUESTION";
		public const string FIELD_POS = "POS";

}
}
