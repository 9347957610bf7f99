
/*
 * Declares the CUSTOMER_FORGOTTEN_PASSWORD_LINKS table name and its ID, CUSTOMER_GUID and
 * EXPIRATION_DATE column names as constants.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for ForgottenPasswordLinks.
	/// </summary>
	public struct CustomerForgottenPasswordLinksDataDefinitions
	{
		public const string TABLE = "CUSTOMER_FORGOTTEN_PASSWORD_LINKS";
		public const string FIELD_ID = "ID";
		public const string FIELD_CUSTOMER_GUID = "CUSTOMER_GUID";
		public const string FIELD_EXPIRATION_DATE = "EXPIRATION_DATE";
	}
}
