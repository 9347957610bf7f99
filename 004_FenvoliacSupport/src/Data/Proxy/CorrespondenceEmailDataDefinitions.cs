
/*
 * Declares the EMAIL_MESSAGE table name and its column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct CorrespondenceEmailDataDefinitions
	{
		public const string TABLE = "EMAIL_MESSAGE";
		public const string FIELD_ID = "ID";
		public const string FIELD_DT_MESSAGE = "DT_MESSAGE";
		public const string FIELD_SUBJECT = "SUBJECT";
		public const string FIELD_PRIORITY = "PRIORITY";
		public const string FIELD_BODY = "BODY";
		public const string FIELD_ID_INCIDENT = "ID_INCIDENT";
		public const string FIELD_ID_REP = "ID_REP";
		/// <summary>
		/// FROM is a reserved word in SQL, so a hand-built statement using this column must quote
		/// it, for example as [FROM] in SQL Server.
		/// </summary>
		public const string FIELD_FROM = "FROM";
		public const string FIELD_GUID = "GUID";
		public const string FIELD_ID_CUSTOMER = "ID_CUSTOMER";
	}
}
