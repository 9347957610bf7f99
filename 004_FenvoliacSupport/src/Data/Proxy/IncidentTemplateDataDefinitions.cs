
/*
 * Declares the INCIDENT_TEMPLATES table name and its column names as constants for query code.
 * Several constants differ from their column text, and the quoted strings are what must match the
 * database.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct IncidentTemplateDataDefinitions
	{
		public const string TABLE = "INCIDENT_TEMPLATES";
		public const string FIELD_ID = "ID";
		public const string FIELD_NAME = "NAME";
		public const string FIELD_ASSIGNEE_ID = "ID_ASSIGNEE";
		public const string FIELD_ASSIGNEE_GROUP_ID = "ID_ASSIGNEE_GROUP";
		public const string FIELD_CATEGORY_ID = "ID_CATEGORY";
		public const string FIELD_CUSTOM_FIELDS_ID = "ID_CUSTOM_FIELDS";
		public const string FIELD_SLA_ID = "ID_SLA";
		public const string FIELD_DEPENDENCY_ID = "ID_DEPENDENCY";
		/// <summary>
		/// FIELD_OPEN_STATUS and FIELD_CLOSED_STATUS resolve to ID_OPEN_STATUS and
		/// ID_CLOSED_STATUS.
		/// </summary>
		public const string FIELD_OPEN_STATUS = "ID_OPEN_STATUS";
		public const string FIELD_CLOSED_STATUS = "ID_CLOSED_STATUS";
		public const string FIELD_PRIORITY = "PRIORITY";
		public const string FIELD_PROBLEM = "PROBLEM";
		public const string FIELD_RESOLUTION = "RESOLUTION";
		/// <summary>
		/// FIELD_DEFAULT_DAYS_TO_FOLLOWUP resolves to DAYS_TO_FOLLOWUP, and
		/// FIELD_AUTO_CLOSE_ENABLED below resolves to AUTO_CLOSE.
		/// </summary>
		public const string FIELD_DEFAULT_DAYS_TO_FOLLOWUP = "DAYS_TO_FOLLOWUP";
		public const string FIELD_AUTO_CLOSE_ENABLED = "AUTO_CLOSE";
		public const string FIELD_AUTO_RECORD_TIME = "AUTO_RECORD_TIME";
		public const string FIELD_TIME_WORKED_HOURS = "TIME_WORKED_HOURS";
		public const string FIELD_TIME_WORKED_MINUTES = "TIME_WORKED_MINUTES";
		public const string FIELD_DISPLAY_CALL_SCRIPT = "DISPLAY_CALL_SCRIPT";
		/// <summary>
		/// FIELD_AVAILABLE_TO_EUD resolves to AVAILABLE_TO_CUSTOMERS, the same column text the FAQ
		/// and custom field definitions use.
		/// </summary>
		public const string FIELD_AVAILABLE_TO_EUD = "AVAILABLE_TO_CUSTOMERS";
		public const string FIELD_AVAILABLE_TO_REPS = "AVAILABLE_TO_REPS";
		public const string FIELD_HAS_CHILDREN = "HAS_CHILDREN";
		public const string FIELD_HAS_PARENT = "HAS_PARENT";
		public const string FIELD_LOAD_BALANCED_ROUTE_METHOD = "LOAD_BALANCED_ROUTE_METHOD";
		public const string FIELD_LOAD_BALANCED_ROUTE_LOCATION = "ID_LOAD_BALANCED_ROUTE_LOCATION";
		public const string FIELD_LOAD_BALANCED_ROUTE_GROUP = "ID_LOAD_BALANCED_ROUTE_GROUP";
		public const string FIELD_DEFAULT_MAPPING_ID = "ID_DEFAULT_MAPPING";
		public const string FIELD_SHORT_DESCRIPTION = "SHORT_DESCRIPTION";
		public const string FIELD_HEADER = "HEADER";
		public const string FIELD_FOOTER = "FOOTER";
		/// <summary>
		/// Unlike its neighbours, this constant has no FIELD_ prefix and is referenced as
		/// IncidentTemplateDataDefinitions.GUID.
		/// </summary>
		public const string GUID = "GUID";
	}
}
