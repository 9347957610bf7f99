/*
 * Names the SURVEY_CATEGORIES table, whose rows pair an ID_SURVEY with an ID_CATEGORY.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SurveyCategoriesDataDefinitions
	{
		
		public const string TABLE = "SURVEY_CATEGORIES";
		
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_SURVEY = "ID_SURVEY";
		public const string FIELD_ID_CATEGORY = "ID_CATEGORY";

}
}
