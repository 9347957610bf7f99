
/*
 * Declares the INCIDENTS table name and one const string per column for query and reader code.
 * Many constants use a longer or reordered name than their column text, so a search of SQL text
 * has to use the quoted strings, not the constant names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct IncidentDataDefinitions
	{
		public const string TABLE = "INCIDENTS";
		public const string FIELD_ID = "ID";
		public const string FIELD_GUID = "GUID";
		public const string FIELD_ASSIGNEE_ID = "ID_ASSIGNEE";
		/// <summary>
		/// FIELD_PREVIOUS_ASSIGNEE_ID resolves to ID_ASSIGNEE_OLD.
		/// </summary>
		public const string FIELD_PREVIOUS_ASSIGNEE_ID = "ID_ASSIGNEE_OLD";
		public const string FIELD_AUTHOR_ID = "ID_AUTHOR";
		public const string FIELD_CATEGORY_ID = "ID_CATEGORY";
		public const string FIELD_CLOSED_BY_ID = "ID_CLOSED_BY";
		public const string FIELD_CUSTOMER_ID = "ID_CUSTOMER";
		public const string FIELD_COMPANY_ID = "ID_COMPANY";
		public const string FIELD_GROUP_ID = "ID_GROUP";
		public const string FIELD_LOCATION_ID = "ID_LOCATION";
		public const string FIELD_SLA_ID = "ID_SLA";
		public const string FIELD_STATUS_ID = "ID_STATUS";
		public const string FIELD_ROUTE_COUNT = "ROUTE_COUNT";
		public const string FIELD_DATE_CLOSED = "DT_CLOSED";
		public const string FIELD_DATE_CREATED = "DT_CREATED";
		public const string FIELD_DATE_GENERATED = "DT_GENERATED";
		public const string FIELD_DATE_CONVERSION = "DT_CONVERSION";
		public const string FIELD_DATE_FOLLOWUP = "DT_FOLLOWUP";
		public const string FIELD_DATE_ESC_LAST_OCCUR = "DT_ESC_LAST_OCCUR";
		/// <summary>
		/// The escalation counters are named MISSED_ in the constants but ESC_OFFENSE_COUNT and
		/// ESC_OFFENSE_COUNT_EMERGENCY in the table.
		/// </summary>
		public const string FIELD_MISSED_ESCALATIONS = "ESC_OFFENSE_COUNT";
		public const string FIELD_MISSED_EMER_ESCALATIONS = "ESC_OFFENSE_COUNT_EMERGENCY";
		/// <summary>
		/// FIELD_AUTO_ROUTE_LEVEL resolves to LEVEL_AR.
		/// </summary>
		public const string FIELD_AUTO_ROUTE_LEVEL = "LEVEL_AR";
		/// <summary>
		/// NUMBER and ID are separate columns. Other tables in this namespace name incidents by an
		/// INCIDENT_NUMBER column in some cases and by ID_INCIDENT in others, so match the constant
		/// here to the kind of column the other table uses.
		/// </summary>
		public const string FIELD_NUMBER = "NUMBER";
		public const string FIELD_CUSTOM_NUMBER = "CUSTOM_NUMBER";
		public const string FIELD_TOTAL_TIME = "TOTAL_TIME";
		public const string FIELD_PRIORITY = "PRIORITY";
		public const string FIELD_PROBLEM = "PROBLEM";
		public const string FIELD_RESOLUTION = "RESOLUTION";
		public const string FIELD_SOURCE = "SOURCE";
		public const string FIELD_TECH_TIME = "TECH_TIME";
		public const string FIELD_TEMPLATE_ID = "ID_TEMPLATE";
		/// <summary>
		/// FIELD_SLA_CLOSE_WARN resolves to SLA_CLOSE_WARN_SENT.
		/// </summary>
		public const string FIELD_SLA_CLOSE_WARN = "SLA_CLOSE_WARN_SENT";
		public const string FIELD_MODIFIED_DATE = "DT_MODIFIED";
		public const string FIELD_MODIFIED_BY_ID = "ID_MODIFIED_BY";
		public const string FIELD_APPROVAL_WORKFLOW_GUID = "APPROVAL_WORKFLOW_GUID";
		public const string FIELD_IMPACT_ID = "ID_IMPACT";
		public const string FIELD_URGENCY_ID = "ID_URGENCY";
		public const string FIELD_SERVICE_CONTRACT_ID = "ID_SERVICE_CONTRACT";
		public const string FIELD_SHORT_DESCRIPTION = "SHORT_DESCRIPTION";
		public const string FIELD_EMAIL_SERVER_ACCOUNT_ID = "ID_EMAIL_SERVER_ACCOUNT";
		public const string FIELD_IS_COURTESY_TICKET = "IS_COURTESY_TICKET";
    }
}
