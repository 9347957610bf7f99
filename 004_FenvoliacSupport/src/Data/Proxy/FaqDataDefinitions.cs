
/*
 * Declares the FAQS table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct FaqDataDefinitions
	{
		public const string TABLE = "FAQS";
		public const string FIELD_ID = "ID";
		/// <summary>
		/// FIELD_ID_TOPIC resolves to the longer column text ID_FAQ_TOPIC.
		/// </summary>
		public const string FIELD_ID_TOPIC = "ID_FAQ_TOPIC";
		public const string FIELD_QUESTION = "QUESTION";
		public const string FIELD_ANSWER = "ANSWER";
		public const string FIELD_DT_CREATED = "DT_CREATED";
		public const string FIELD_AVAILABLE_TO_REPS = "AVAILABLE_TO_REPS";
		public const string FIELD_AVAILABLE_TO_CUSTOMERS = "AVAILABLE_TO_CUSTOMERS";
		/// <summary>
		/// FIELD_POSITION resolves to POS, as in the FAQ topic and custom field tables.
		/// </summary>
		public const string FIELD_POSITION = "POS";

	}
}
