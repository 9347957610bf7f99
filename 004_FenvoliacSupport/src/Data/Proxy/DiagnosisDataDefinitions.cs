/*
 * Declares the DIAGNOSIS_REPORTS table name and its column names as constants for query code.
 */
using System.Data.SqlClient;
using System.Web;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for DiagnosisReport.
	/// </summary>
	public struct DiagnosisDataDefinitions
	{
		public const string TABLE = "DIAGNOSIS_REPORTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_DATE_CREATED = "DT_CREATED";
		public const string FIELD_TITLE = "TITLE";
		public const string FIELD_ID_CREATED_BY = "ID_CREATED_BY";
		public const string FIELD_COMMENTS = "COMMENTS";
		public const string FIELD_DIAGNOSIS_TABLE = "DIAGNOSIS_TABLE";
		/// <summary>
		/// FNAME and LNAME use the same column text as the customer first and last name constants,
		/// so a join with CUSTOMERS needs aliases to tell them apart.
		/// </summary>
		public const string FIELD_FNAME = "FNAME";
		public const string FIELD_LNAME = "LNAME";
		public const string FIELD_OWNER = "OWNER";
	}
}
