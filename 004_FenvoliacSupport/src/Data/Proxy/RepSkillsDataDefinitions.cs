/*
 * Names the REP_SKILLS table, whose rows pair an ID_REP with an ID_CATEGORY and a SKILL_LEVEL.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct RepSkillsDataDefinitions
	{
		public const string TABLE = "REP_SKILLS";

		public const string FIELD_ID = "ID";
		public const string FIELD_ID_REP = "ID_REP";
		public const string FIELD_ID_CATEGORY = "ID_CATEGORY";
		public const string FIELD_SKILL_LEVEL = "SKILL_LEVEL";
	}
}
