
/*
 * Declares the FAQ_TOPICS table name and its ID, POS and LABEL column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct FaqTopicsDataDefinitions
	{
		public const string TABLE = "FAQ_TOPICS";
		public const string FIELD_ID = "ID";
		public const string FIELD_POSITION = "POS";
		public const string FIELD_LABEL = "LABEL";
	}
}
