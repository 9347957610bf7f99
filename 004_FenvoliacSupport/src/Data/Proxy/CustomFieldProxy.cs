
/*
 * Defines the enums that classify custom fields, and the names of the tables that hold field
 * definitions and stored values. CustomCollectionType tells which kind of record a field belongs
 * to and CustomFieldType its input kind. The structs name the CUSTOM_FIELD_DEFS table, its EUD
 * access table, and value tables for customers and incidents.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region Custom Fields

	#region Enums

	/// <summary>
	/// Values are explicit integers, so they can be stored and compared as numbers; NONE is 100,
	/// leaving 12 to 99 unnamed, and changing an existing number would change what any stored value
	/// maps to.
	/// </summary>
	public enum CustomCollectionType 		
	{ 
		INCIDENTS = 0,
		CUSTOMERS = 1,
		ASSETS = 2,
		ASSET_TYPES = 3,
		COMPANIES = 4,
		ASSET_PROFILES = 5,
		PROBLEMS = 6,
		CHANGES = 7,
		PURCHASES = 8,
		SERVICE_CONTRACTS = 9,
		CONFIGURATION_ITEMS = 10,
		KNOWLEDGE_ENTRY = 11,
		NONE=100
	}
	/// <summary>
	/// Numbered 0 to 10 without gaps; casting an integer outside that range still gives a
	/// CustomFieldType value, just not a named one.
	/// </summary>
	public enum CustomFieldType						
	{ 
		TEXT = 0,
		TEXTAREA = 1,
		RADIO = 2,
		CHECKBOX = 3,
		LISTBOX = 4,
		DROPDOWN = 5,
		DATE = 6,
		DATETIME = 7,
		NUMBERONLY = 8,
		CURRENCY = 9,
		HYPERLINK = 10
	}
	#endregion

	/// <summary>
	/// Definitions for the table CUSTOM_FIELD_DEFS
	/// </summary>
	public struct CustomFieldDataDefinitions 
	{
		public const string TABLE = "CUSTOM_FIELD_DEFS";
		public const string FIELD_ID = "ID";
		public const string FIELD_COLLECTION_ID = "ID_COLLECTION";
		public const string FIELD_TYPE = "TYPE";
		public const string FIELD_LABEL = "LABEL";
		public const string FIELD_REQUIRED = "REQUIRED";
		public const string FIELD_REQUIRED_ON_CLOSE = "REQUIRED_ON_CLOSE";
		/// <summary>
		/// The constant is FIELD_POSITION, but the column text is POS.
		/// </summary>
		public const string FIELD_POSITION = "POS";
		public const string FIELD_OPTIONS = "OPTIONS";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		public const string FIELD_DEFAULT_VALUE = "DEFAULT_VALUE";
		public const string FIELD_COLLECTION_TYPE = "COLLECTION_TYPE";
		public const string FIELD_AVAILABLE_TO_CUSTOMERS = "AVAILABLE_TO_CUSTOMERS";
		/// <summary>
		/// The EUD_ACCESS_ constants name a second table, EUD_CUSTOM_FIELD_ACCESS, whose two
		/// columns are named for a custom field definition ID and a CONFIG_EUD ID.
		/// </summary>
		public const string EUD_ACCESS_TABLE = "EUD_CUSTOM_FIELD_ACCESS";
		public const string EUD_ACCESS_FIELD_CUSTOM_FIELD_ID = "ID_CUSTOM_FIELD_DEF";
		public const string EUD_ACCESS_FIELD_CONFIG_EUD_ID = "ID_CONFIG_EUD";
	}

	/// <summary>
	/// Declares no TABLE, only column names; the customer and incident structs below repeat the
	/// same ID, ID_FIELD and DATA names alongside their own table and owner columns.
	/// </summary>
	public struct CustomFieldValuesDataDefinitions 
	{
		public const string FIELD_ID = "ID";
		public const string FIELD_FIELD_ID = "ID_FIELD";
		public const string FIELD_DATA = "DATA";
	}

	/// <summary>
	/// Definitions for the table CUSTOMER_CUSTOM_FIELDS
	/// </summary>
	public struct CustomerCustomFieldsDataDefinitions 
	{
		public const string TABLE = "CUSTOMER_CUSTOM_FIELDS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FIELD_ID = "ID_FIELD";
		public const string FIELD_DATA = "DATA";
		public const string FIELD_CUSTOMER_ID = "ID_CUSTOMER";
	}

	/// <summary>
	/// Definitions for the table INCIDENT_CUSTOM_FIELDS
	/// </summary>
	public struct IncidentCustomFieldsDataDefinitions
	{
		public const string TABLE = "INCIDENT_CUSTOM_FIELDS";
		public const string FIELD_ID = "ID";
		public const string FIELD_FIELD_ID = "ID_FIELD";
		/// <summary>
		/// Incident value rows name both an INCIDENT_NUMBER and an ID_INCIDENT column.
		/// </summary>
		public const string FIELD_INCIDENT_NUMBER = "INCIDENT_NUMBER";
		public const string FIELD_DATA = "DATA";
		public const string FIELD_INCIDENT_ID = "ID_INCIDENT";
	}
	#endregion
}
