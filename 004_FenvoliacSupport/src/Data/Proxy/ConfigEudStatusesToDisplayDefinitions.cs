
/*
 * Declares one set of column names, ID, ID_STATUS and ID_CONFIG_EUD, for three table names, so a
 * query picks TABLE, CHANGE_TABLE or PURCHASE_TABLE and reuses the same field constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for configEudStatusesToDisplayProxy.
	/// </summary>
	public struct ConfigEudStatusesToDisplayDefinitions
	{
		public const string TABLE = "EUD_INCIDENT_STATUSES_TO_DISPLAY";
		public const string CHANGE_TABLE = "EUD_CHANGE_STATUSES_TO_DISPLAY";
		public const string PURCHASE_TABLE = "EUD_PURCHASE_STATUSES_TO_DISPLAY";
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_STATUS = "ID_STATUS";
		public const string FIELD_ID_CONFIG_EUD = "ID_CONFIG_EUD";
	}
}
