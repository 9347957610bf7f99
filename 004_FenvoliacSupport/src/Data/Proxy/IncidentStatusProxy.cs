
/*
 * Holds the PasswordType enum alongside the INCIDENT_STATUSES table and column names.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	#region Enums

    /// <summary>
    /// Values are explicit, 0 to 7 without gaps, so adding a member does not renumber the others,
    /// but reusing a number would give two names one value.
    /// </summary>
    public enum PasswordType
    {
        POP3ServerPassword = 0,
        SMTPServerPassword = 1,
        ADSyncPassword = 2,
        CRMSqlPassword = 3,
        CRMUserPassword = 4,
        ChatAgentPassword = 5,
        NABSyncPassword = 6,
        LdapSyncPassword = 7
    }

	#endregion

	/// <summary>
	/// Summary description for IncidentStatus.
	/// </summary>
	public struct IncidentStatusDataDefinitions
	{
		public const string TABLE = "INCIDENT_STATUSES";
		/// <summary>
		/// The position column here is POSITION, not POS as in the FAQ and custom field tables.
		/// </summary>
		public const string FIELD_POSITION = "POSITION";
		public const string FIELD_LABEL = "LABEL";
		public const string FIELD_LABEL_ON_EUD = "LABEL_ON_EUD";
		public const string FIELD_ID = "ID";
		public const string FIELD_TYPE = "TYPE";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
	}
}
