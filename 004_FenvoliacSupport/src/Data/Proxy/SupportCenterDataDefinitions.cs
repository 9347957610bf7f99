/*
 * Names the SUPPORT_CENTERS table; FIELD_NAME maps to SUPPORT_CENTER_NAME, and FIELD_TIME_ZONE
 * maps to TIME_ZONE_KEY, as in RepDataDefinitions.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct SupportCenterDataDefinitions
	{
		
		public const string TABLE = "SUPPORT_CENTERS";
		
		public const string FIELD_NAME = "SUPPORT_CENTER_NAME";
		public const string FIELD_ID = "ID";
		public const string FIELD_IS_DEFAULT = "IS_DEFAULT";
		public const string FIELD_TIME_ZONE = "TIME_ZONE_KEY";

    }
}
