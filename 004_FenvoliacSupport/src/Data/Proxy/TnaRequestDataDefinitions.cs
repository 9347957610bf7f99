
/*
 * Declares the TNA_REQUEST table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct TnaRequestDataDefinitions
	{
		public const string TABLE = "TNA_REQUEST";
		public const string FIELD_ID = "ID";
		public const string FIELD_TITLE = "TITLE";
		/// <summary>
		/// FIELD_DESCRIPTION resolves to DESCR, and FIELD_SEQUENCE_NO below resolves to SEQ_NO.
		/// </summary>
		public const string FIELD_DESCRIPTION = "DESCR";
		public const string FIELD_STATUS = "STATUS";
		public const string FIELD_ID_REQUESTER = "ID_REQUESTER";
		public const string FIELD_OUTPUT_DEVICE = "OUTPUT_DEVICE";
		public const string FIELD_SEQUENCE_NO = "SEQ_NO";
		public const string FIELD_DT_LOCKED = "DT_LOCKED";
		public const string FIELD_ID_LAST_REP = "ID_LAST_REP";
		public const string FIELD_DT_CREATED = "DT_CREATED";
	}
}
