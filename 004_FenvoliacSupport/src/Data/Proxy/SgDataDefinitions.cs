
/*
 * Declares column names for four tables, SG_ACTIVE, SG_CLOSED, SG_STATS and SG_SURVEY_QUESTIONS,
 * each with ID, SG_ID, SMID, SMASTER_ID, SA_ID and SAMID columns. The active and closed
 * definitions are identical apart from TABLE, so the same column strings serve either one.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region SG_ACTIVE

	public struct SgActiveDataDefinitions
	{
		public const string TABLE = "SG_ACTIVE";
		public const string FIELD_ID = "ID";
		public const string FIELD_SG_ID = "SG_ID";
		public const string FIELD_SMID = "SMID";
		public const string FIELD_SMASTER_ID = "SMASTER_ID";
		public const string FIELD_SA_ID = "SA_ID";
		public const string FIELD_SAMID = "SAMID";
		public const string FIELD_ASSET_ID = "ASSET_ID";
		public const string FIELD_ASSET_GUID = "ASSET_GUID";
	}

	#endregion

	#region SG_CLOSED

	public struct SgClosedDataDefinitions
	{
		public const string TABLE = "SG_CLOSED";
		public const string FIELD_ID = "ID";
		public const string FIELD_SG_ID = "SG_ID";
		public const string FIELD_SMID = "SMID";
		public const string FIELD_SMASTER_ID = "SMASTER_ID";
		public const string FIELD_SA_ID = "SA_ID";
		public const string FIELD_SAMID = "SAMID";
		public const string FIELD_ASSET_ID = "ASSET_ID";
		public const string FIELD_ASSET_GUID = "ASSET_GUID";
	}

	#endregion

	#region SG_STATISTICS

	public struct SgStatsDataDefinitions
	{
		/// <summary>
		/// SG_STATS replaces the asset columns with NAME and SCORE.
		/// </summary>
		public const string TABLE = "SG_STATS";
		public const string FIELD_ID = "ID";
		public const string FIELD_SG_ID = "SG_ID";
		public const string FIELD_SMID = "SMID";
		public const string FIELD_SMASTER_ID = "SMASTER_ID";
		public const string FIELD_SA_ID = "SA_ID";
		public const string FIELD_SAMID = "SAMID";
		public const string FIELD_NAME = "NAME";
		public const string FIELD_SCORE = "SCORE";
	}

	#endregion

	#region SG_SURVEY_QUESTIONS

	public struct SgSurveyQuestionsDataDefinitions
	{
		public const string TABLE = "SG_SURVEY_QUESTIONS";
		public const string FIELD_ID = "ID";
		public const string FIELD_SG_ID = "SG_ID";
		public const string FIELD_SMID = "SMID";
		public const string FIELD_SMASTER_ID = "SMASTER_ID";
		/// <summary>
		/// The question columns sit among the shared ones here; declaration order has no effect on
		/// the values, and callers rely only on the strings.
		/// </summary>
		public const string FIELD_QUESTION_NAME = "QUESTION_NAME";
		public const string FIELD_SA_ID = "SA_ID";
		public const string FIELD_SAMID = "SAMID";
		public const string FIELD_QUESTION_SCORE = "QUESTION_SCORE";
	}

	#endregion
}
