/*
 * Names the columns that workflow template rows are read and written with; the TABLE constant
 * itself is INCIDENT_TEMPLATES.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct WorkflowTemplateDataDefinitions
	{
		public const string TABLE = "INCIDENT_TEMPLATES";

		public const string FIELD_ID = "ID";
		public const string FIELD_NAME = "NAME";
		/// <summary>
		/// Several constants put ID at the end while their columns put it first; for example,
		/// FIELD_ASSIGNEE_ID is ID_ASSIGNEE.
		/// </summary>
		public const string FIELD_ASSIGNEE_ID = "ID_ASSIGNEE";
		public const string FIELD_ASSIGNEE_GROUP_ID = "ID_ASSIGNEE_GROUP";
		public const string FIELD_CATEGORY_ID = "ID_CATEGORY";

		public const string FIELD_CUSTOM_FIELDS_ID = "ID_CUSTOM_FIELDS";
		public const string FIELD_SLA_ID = "ID_SLA";
		public const string FIELD_DEPENDENCY_ID = "ID_DEPENDENCY";
		/// <summary>
		/// FIELD_STATUS maps to ID_OPEN_STATUS; further down, FIELD_AUTO_CLOSE_ENABLED maps to
		/// AUTO_CLOSE, and FIELD_AVAILABLE_TO_EUD maps to AVAILABLE_TO_CUSTOMERS.
		/// </summary>
		public const string FIELD_STATUS = "ID_OPEN_STATUS";
		public const string FIELD_PRIORITY = "PRIORITY";
		public const string FIELD_PROBLEM = "PROBLEM";
		public const string FIELD_RESOLUTION = "RESOLUTION";
		public const string FIELD_DEFAULT_DAYS_TO_FOLLOWUP = "DAYS_TO_FOLLOWUP";
		public const string FIELD_AUTO_CLOSE_ENABLED = "AUTO_CLOSE";
		public const string FIELD_AUTO_RECORD_TIME = "AUTO_RECORD_TIME";
		public const string FIELD_TIME_WORKED_HOURS = "TIME_WORKED_HOURS";
		public const string FIELD_TIME_WORKED_MINUTES = "TIME_WORKED_MINUTES";
		public const string FIELD_DISPLAY_CALL_SCRIPT = "DISPLAY_CALL_SCRIPT";
		public const string FIELD_APPEND_TEXT = "APPEND_TEXT";
		public const string FIELD_AVAILABLE_TO_EUD = "AVAILABLE_TO_CUSTOMERS";
		public const string FIELD_AVAILABLE_TO_REPS = "AVAILABLE_TO_REPS";
		public const string FIELD_HAS_CHILDREN = "HAS_CHILDREN";
		public const string FIELD_HAS_PARENT = "HAS_PARENT";
		public const string FIELD_DEFAULT_MAPPING_ID = "ID_DEFAULT_MAPPING";
		public const string FIELD_SHORT_DESCRIPTION = "SHORT_DESCRIPTION";
		/// <summary>
		/// GUID, HEADER and FOOTER lack the FIELD_ prefix the other column constants use, so a
		/// search for FIELD_ will not find them.
		/// </summary>
		public const string GUID = "GUID";
		public const string HEADER = "HEADER";
		public const string FOOTER = "FOOTER";
	}
}
