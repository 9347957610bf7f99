/*
 * Declares the SERVICE_CALL_MAPPINGS table name and its column names as constants.
 */
using System.Data.SqlClient;
using System.Web;

namespace Fenvolia.cSupport.Data.Proxy
{
	#region Data Definitions

	/// <summary>
	/// Summary description for ServiceCallMappingProxy.
	/// </summary>
	public struct ServiceCallMappingDataDefinitions
	{
		public const string TABLE = "SERVICE_CALL_MAPPINGS";
		public const string FIELD_ID = "ID";
		/// <summary>
		/// The columns are LOCAL_VALUE, LOCAL_LINK and REMOTE_VALUE, alongside ID_SERVICE and
		/// ID_COLLECTION.
		/// </summary>
		public const string FIELD_LOCAL_VALUE = "LOCAL_VALUE";
		public const string FIELD_LOCAL_LINK = "LOCAL_LINK";
		public const string FIELD_REMOTE_VALUE = "REMOTE_VALUE";
		public const string FIELD_SERVICE_ID = "ID_SERVICE";
		/// <summary>
		/// The date constants resolve to CREATED_ON and UPDATED_ON, not the DT_ form most other
		/// tables here use.
		/// </summary>
		public const string FIELD_DATE_CREATED = "CREATED_ON";
		public const string FIELD_DATE_UPDATED = "UPDATED_ON";
		public const string FIELD_COLLECTION_ID = "ID_COLLECTION";
	}

	#endregion
}
