
/*
 * Defines the customer lookup and data-source enums and the CUSTOMERS table's column names. The
 * enums carry explicit numbers so they can be stored or compared as integers. The struct gives
 * each customer column a named constant, and several of these differ from their column text.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region Enums

	public enum CustomerLookupKey
	{
		BY_CUSTOMER = 0,
		BY_COMPANY = 1,
		BY_LOCATION = 2,
		BY_DEPARTMENT = 3
	}

	/// <summary>
	/// DirectEntry, EUD and EmailIncident take 0 to 2, while AD to RDB start at 1000 and skip 1003
	/// and 1005, so the upper values are not contiguous and a stored 1003 casts to an unnamed
	/// value.
	/// </summary>
	public enum CustomerDataSource
	{
		DirectEntry = 0,
		EUD = 1,
		EmailIncident = 2,
		AD = 1000,
		LDAP = 1001,
		NAB = 1002,
		CRM = 1004,
		RDB = 1006
	}

	#endregion

	/// <summary>
	/// Summary description for CustomerDataProxy.
	/// </summary>
	public struct CustomerDataDefinitions
	{
		public const string TABLE = "CUSTOMERS";
		public const string FIELD_ID = "ID";
		public const string FIELD_GUID = "GUID";
		/// <summary>
		/// FIELD_FIRST_NAME and FIELD_LAST_NAME resolve to the short column texts FNAME and LNAME.
		/// </summary>
		public const string FIELD_FIRST_NAME = "FNAME";
		public const string FIELD_LAST_NAME = "LNAME";
		public const string FIELD_PHONE = "PHONE";
		public const string FIELD_FAX = "FAX";
		public const string FIELD_CELLULAR = "CELLULAR";
		public const string FIELD_LOCATION = "LOCATION";
		public const string FIELD_ID_SLA = "ID_SLA";
		public const string FIELD_ID_COMPANY = "ID_COMPANY";
		public const string FIELD_EMAIL = "EMAIL";
		public const string FIELD_DEPT = "DEPT";
		public const string FIELD_ADDRESS1 = "ADDRESS1";
		public const string FIELD_ADDRESS2 = "ADDRESS2";
		public const string FIELD_ADDRESS3 = "ADDRESS3";
		public const string FIELD_CITY = "CITY";
		public const string FIELD_STATE = "STATE";
		public const string FIELD_ZIP = "ZIP";
		public const string FIELD_COUNTRY = "COUNTRY";
		public const string FIELD_TITLE = "TITLE";
		public const string FIELD_MANAGER = "MANAGER";
		public const string FIELD_COMMENTS = "COMMENTS";
		public const string FIELD_LOGIN = "LOGIN";
		public const string FIELD_PASSWORD = "PASSWORD";
		public const string FIELD_SECONDARY_LOGIN = "SECONDARY_LOGIN";
		public const string FIELD_IS_APPROVED = "IS_APPROVED";
		public const string FIELD_SOURCE = "SOURCE";
		public const string FIELD_CUSTOMER_NUMBER = "CUSTOMER_NUMBER";
		public const string FIELD_SYNC_KEY = "SYNC_KEY";
		public const string FIELD_SYNC_TIME = "SYNC_TIME";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		public const string FIELD_CAN_VIEW_COMPANY_INCIDENTS = "CAN_VIEW_COMPANY_INCIDENTS";
		public const string FIELD_CAN_VIEW_DEPT_INCIDENTS = "CAN_VIEW_DEPT_INCIDENTS";
		public const string FIELD_CAN_VIEW_LOC_INCIDENTS = "CAN_VIEW_LOC_INCIDENTS";
		public const string FIELD_CAN_VIEW_GROUP_INCIDENTS = "CAN_VIEW_GROUP_INCIDENTS";
		/// <summary>
		/// FIELD_AD_SYNC_ID and FIELD_LDAP_SYNC_ID resolve to ID_AD_DEFINITION and
		/// ID_LDAP_DEFINITION, not to any SYNC column.
		/// </summary>
		public const string FIELD_AD_SYNC_ID = "ID_AD_DEFINITION";
		public const string FIELD_LDAP_SYNC_ID = "ID_LDAP_DEFINITION";
		public const string FIELD_ADDITIONAL_EMAIL_ADDRESSES = "ADDITIONAL_EMAIL_ADDRESSES";
	}
}
