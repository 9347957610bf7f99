/*
 * Names the REPS table and its columns as const strings for code that builds or reads rep rows. C#
 * copies const values into the code that uses them, so a changed string here reaches other
 * assemblies only after they are recompiled.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct RepDataDefinitions
	{
		public const string TABLE = "REPS";

		public const string FIELD_ID = "ID";
		public const string FIELD_FNAME = "FNAME";
		public const string FIELD_LNAME = "LNAME";
		public const string FIELD_PHONE = "PHONE";
		public const string FIELD_FAX = "FAX";
		public const string FIELD_PAGER = "PAGER";
		public const string FIELD_CELLULAR = "CELLULAR";
		public const string FIELD_EMAIL = "EMAIL";
		public const string FIELD_IM = "IM";
		public const string FIELD_ID_LOCATION = "ID_LOCATION";
		public const string FIELD_ID_SUPPORT_CENTER = "ID_SUPPORT_CENTER";
		/// <summary>
		/// FIELD_ID_MGR1 and FIELD_ID_MGR2 name two separate columns, not one list column.
		/// </summary>
		public const string FIELD_ID_MGR1 = "ID_MGR1";
		public const string FIELD_ID_MGR2 = "ID_MGR2";
		public const string FIELD_IS_ADMIN = "IS_ADMIN";
		public const string FIELD_IS_AVAILABLE = "IS_AVAILABLE";
		public const string FIELD_IS_KB_ADMIN = "IS_KB_ADMIN";
		public const string FIELD_ALLOW_INC_DATA_OVERRIDE = "ALLOW_INC_DATA_OVERRIDE";
		public const string FIELD_ALLOW_APPROVER_OVERRIDE = "ALLOW_APPROVER_OVERRIDE";
		public const string FIELD_ALLOW_MOBILE_ACCESS = "ALLOW_MOBILE_ACCESS";
		public const string FIELD_LOGIN = "LOGIN";
		public const string FIELD_PASSWORD = "PASSWORD";
		public const string FIELD_IS_VENDOR = "IS_VENDOR";
		public const string FIELD_SHOW_CONFIG_TAB = "SHOW_CONFIG_TAB";
		public const string FIELD_USE_SILVERLIGHT_CHARTS = "USE_SILVERLIGHT_CHARTS";
		public const string FIELD_HOME_VIEW = "HOME_VIEW";
		public const string FIELD_WORKLOAD = "WORKLOAD";
		public const string FIELD_ID_DEFAULT_GROUP = "ID_DEFAULT_GROUP";
		public const string FIELD_VIEW_PAGE_SIZE = "VIEW_PAGE_SIZE";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		/// <summary>
		/// The constant says TIME_ZONE but the column is TIME_ZONE_KEY, the same column name
		/// SupportCenterDataDefinitions.FIELD_TIME_ZONE holds.
		/// </summary>
		public const string FIELD_TIME_ZONE = "TIME_ZONE_KEY";
		public const string FIELD_SIGNATURE_BLOCK = "SIGNATURE_BLOCK";
		/// <summary>
		/// AVATAR_IMAGE and ID_USER_AVATAR_IMAGE are distinct columns, so code must use the one its
		/// query selects.
		/// </summary>
		public const string FIELD_AVATAR_IMAGE = "AVATAR_IMAGE";
		public const string FIELD_ID_USER_AVATAR_IMAGE = "ID_USER_AVATAR_IMAGE";
	}
}
