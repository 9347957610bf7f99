
/*
 * Declares the LOCATIONS table name and its LOCATION_NAME, ID and TIME_ZONE_KEY column names as
 * constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for LocationProxy.
	/// </summary>
	public struct LocationDataDefinitions
	{
		public const string TABLE = "LOCATIONS";
		public const string FIELD_NAME = "LOCATION_NAME";
		public const string FIELD_ID = "ID";
		public const string FIELD_TIME_ZONE = "TIME_ZONE_KEY";
	}
}
