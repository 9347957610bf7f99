
/*
 * Declares the INBOUND_EMAIL_ADDRESS_DEFINITIONS table name with its ID, EMAIL_ADDRESS and
 * ID_TEMPLATE column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct InboundEmailAddressDataDefinitions
	{
		public const string TABLE = "INBOUND_EMAIL_ADDRESS_DEFINITIONS";
		public const string FIELD_ID = "ID";
		public const string FIELD_EMAIL_ADDRESS = "EMAIL_ADDRESS";
		public const string FIELD_ID_TEMPLATE = "ID_TEMPLATE";
	}
}
