
/*
 * Declares the GROUPS table name and its GROUP_NAME, DESCRIPTION and ID column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct GroupDataDefinitions
	{
		public const string TABLE = "GROUPS";
		public const string FIELD_NAME = "GROUP_NAME";
		public const string FIELD_DESC = "DESCRIPTION";
		public const string FIELD_ID = "ID";
	}
}
