using System.Xml.Serialization;
using mivaTix.Framework.Web;

namespace mivaTix.Framework.Web
{
	/// <summary>
	/// This is a value type, so assigning it or passing it copies both fields. Changing a copy's
	/// DisplayName leaves the original unchanged.
	/// </summary>
	public struct AuthorizationRoleInfoMember
	{
		private string _displayName;

		/// <summary>
		/// Typed as object, so a reader must cast or unbox it to the enum it expects. In a default
		/// instance it is null.
		/// </summary>
		public object EnumValue;

		public string DisplayName
		{
			get
			{
				// The default struct leaves the field null, so the getter turns null into an empty
				// string. Callers never receive null from DisplayName.
				if (_displayName == null)
				{
					return "";
				}
				else
				{
					return _displayName;
				}
			}
			set
			{
				_displayName = value;
			}
		} //End property DisplayName
	} //End of struct AuthorizationRoleInfoMember

	/// <summary>
	/// Define the access role types.
	/// If adding new roles, be sure to add to the end of the list to maintain the numbering for prior encoded roles.
	/// </summary>
    [XmlType]
	public enum AccessRoleTypes
	{
		/// <summary>
		/// Access roles for the Incidents module
		/// </summary>
		Incident_Reader = 100,
		/// <summary>
		/// XmlSerializer writes enum members by name, so renaming a member breaks XML already
		/// written. Renumbering breaks role assignments stored as numbers.
		/// </summary>
		Incident_Author = 101,
		Incident_Editor = 102,

		/// <summary>
		/// Access roles for the Customers module
		/// </summary>
		Customer_Reader = 103,
		Customer_Author = 104,
		Customer_Editor = 105,

		/// <summary>
		/// Access roles for the Assets module
		/// </summary>
		Asset_Reader = 106,
		Asset_Author = 107,
		Asset_Editor = 108,

		/// <summary>
		/// Access roles for the Reports module
		/// </summary>
		Report_Viewer = 109,

		/// <summary>
		/// Access roles for the Archive module
		/// </summary>
		Archive_Viewer = 110,

		/// <summary>
		/// Access roles for the Survey module
		/// </summary>
		Survey_Viewer = 111,
		Survey_Response_Editor = 112,

		/// <summary>
		/// Access roles for the LicenseManagement module
		/// </summary>
		License_Management_Reader = 113,
		License_Management_Author = 114,
		License_Management_Editor = 115,

		/// <summary>
		/// Access roles for the Problems module
		/// </summary>
		Problem_Reader = 116,
		Problem_Author = 117,
		Problem_Editor = 118,

		/// <summary>
		/// Access roles for the Changes module
		/// </summary>
		Change_Reader = 119,
		Change_Author = 120,
		Change_Editor = 121,

		/// <summary>
		/// Access roles for the Purchasing module
		/// </summary>
		Purchasing_Reader = 122,
		Purchasing_Author = 123,
		Purchasing_Editor = 124,

		/// <summary>
		/// Access roles for the Reports extras
		/// </summary>
		Ad_Hoc_Reports = 125,
		Report_Manager = 126,

		/// <summary>
		/// Access roles for the Tabs module
		/// </summary>
		Tab_Author = 127,
		Tab_Editor = 128,

		/// <summary>
		/// Access roles for the Headlines module
		/// </summary>
		Headline_Reader = 129,
		Headline_Author = 130,
		Headline_Editor = 131,

		/// <summary>
		/// Access roles for the FAQ module
		/// </summary>
		FAQ_Reader = 132,
		FAQ_Author = 133,
		FAQ_Editor = 134,

		/// <summary>
		/// Access roles for the Views module
		/// </summary>
		View_Author = 135,
		View_Editor = 136,

		/// <summary>
		/// Access roles for the Chart module
		/// </summary>
		Chart_Author = 137,
		Chart_Editor = 138,

		/// <summary>
		/// Access roles for the Alerts module
		/// </summary>
		Alert_Author = 139,
		Alert_Editor = 140,

		/// <summary>
		/// Access roles for the Service Contracts module
		/// </summary>
		ServiceContract_Reader = 141,
		ServiceContract_Author = 142,
		ServiceContract_Editor = 143,

		/// <summary>
		/// Access roles for the Configuration Items module
		/// </summary>
		ConfigurationItem_Reader = 144,
		ConfigurationItem_Author = 145,
		/// <summary>
		/// The codes run without gaps from 100 to 146, so the next new access role takes 147.
		/// </summary>
		ConfigurationItem_Editor = 146,

		/// <summary>
		/// Access roles for the Articles modules (articles, archive, hot items, attachments)
		/// </summary>
		ARTICLE_ANALYST = 147,
		ARTICLE_ARCH_ANALYST = 148,
		ARTICLE_HOT_ANALYST = 149,
		ARTICLE_ADMIN_ANALYST = 150,
		ARTICLE_ADMIN = 151,
		ARTICLE_ADMIN_ARCH = 152,
		ARTICLE_ARCH = 153,
		ARTICLE_ADMIN_ADMIN = 154,
	} //End of enum AccessRoleTypes

	/// <summary>
	/// IsFullyDefined is a plain field and is not computed from Module, AccessLevel or Permission.
	/// Whoever builds the struct must set it, and a default instance reports false.
	/// </summary>
	public struct AuthorizationRoleInfo
	{
		public AuthorizationRoleInfoMember Module;
		public AuthorizationRoleInfoMember AccessLevel;
		public AuthorizationRoleInfoMember Permission;
		public bool IsFullyDefined;
	} //End of struct AuthorizationRoleInfo

	/// <summary>
	/// Define the module permissions definitions.
	/// </summary>
    [XmlType]
	public enum ModuleRoleTypes
	{
		/// <summary>
		/// Modules whose views can be secured
		/// </summary>
		Incidents = 1,
		Customers = 2,
		Assets = 3,
		Reports = 4,
		Archive = 5,
		Survey = 6,
		LicenseManagement = 7,
		Problems = 8,
		Changes = 9,
		Purchasing = 10,
		Tabs = 11,
		Headlines = 12,
		FAQs = 13,
		Views = 14,
		Charts = 15,
		Alerts = 16,
        ServiceContracts = 17,
        /// <summary>
        /// The numbers are explicit, so changing one changes what any stored module value means.
        /// The next new module takes 19.
        /// </summary>
        ConfigurationItems = 18,
		/// <summary>
		/// Articles modules
		/// </summary>
		ARTICLE = 19,
		ARTICLEARCHIVE = 20,
		ARTICLEHOT = 21,
		ARTICLEATTACH = 22
	} //End of enum ModuleRoleTypes

	/// <summary>
	/// Define the permission role types.
	/// If adding new roles, be sure to add to the end of the list to maintain the numbering for prior encoded roles.
	/// </summary>
    [XmlType]
	public enum PermissionRoleTypes
	{
		/// <summary>
		/// Incidents Permission Roles
		/// </summary>
		Incident_View_My_Assigned = 1000,
		Incident_View_My_Authored = 1001,
		Incident_View_My_Groups = 1002,
		Incident_View_My_Location = 1003,
		Incident_View_All = 1004,
		Incident_Create_New = 1005,
		Incident_Use_Workflows = 1006,
		Incident_Edit_My_Assigned = 1007,
		Incident_Edit_My_Authored = 1008,
		Incident_Edit_My_Groups = 1009,
		Incident_Edit_My_Location = 1010,
		Incident_Edit_All = 1011,
		Incident_Change_Customer = 1012,
		Incident_Add_Additional_Customer = 1013,
		Incident_Remove_Additional_Customer = 1014,
		Incident_Change_Priority = 1015,
		Incident_Change_Status = 1016,
		Incident_Route = 1017,
		/// <summary>
		/// Declaration order has no effect on the stored code; only the explicit value does. So
		/// this entry can sit with the routing permissions while using 1034.
		/// </summary>
		Incident_Route_By_Group_Only = 1034,
		Incident_Delete = 1018,

		/// <summary>
		/// Customers Permission Roles
		/// </summary>
		Customer_View = 1019,
		Customer_Create_New = 1020,
		/// <summary>
		/// The number comes from outside the run around it, so keep it when moving or regrouping
		/// this entry.
		/// </summary>
		Customer_Create_New_From_Incident = 1032,
		/// <summary>
		/// Grouped with the customer permissions although 1081 falls between the change
		/// permissions' numbers.
		/// </summary>
		Customer_Create_New_From_Change = 1081,
		Customer_Edit = 1021,
		Customer_Change_EUD_Password = 1022,
		Customer_Change_EUD_Access = 1023,
		Customer_Delete = 1024,

		/// <summary>
		/// Assets Permission Roles
		/// </summary>
		Asset_View = 1025,
		Asset_Create_New = 1026,
		Asset_Scan = 1027,
		/// <summary>
		/// The scan permissions use 1079 and 1080 while sitting among codes in the 1020s.
		/// </summary>
		Asset_Scan_Delete = 1079,
		Asset_Scan_View = 1080,
		Asset_Edit = 1028,
		Asset_Delete = 1029,

		/// <summary>
		/// Incidents Permission Roles
		/// </summary>
		Incident_Add_Work_History = 1030,
		Incident_Schedule_Recurring = 1033,
		/// <summary>
		/// A Change permission placed under the Incidents heading; its grouping does not affect the
		/// value 1149.
		/// </summary>
		Change_Schedule_Recurring = 1149,

		/// <summary>
		/// Survey Permission Roles
		/// </summary>
		Survey_Request_And_Response_Delete = 1031,

		/// <summary>
		/// Asset Permission Roles
		/// </summary>
		Use_Multiple_Asset_Wizard = 1035,

		/// <summary>
		/// License Management Permission Roles
		/// </summary>
		License_Management_View = 1036,
		License_Management_Create_New = 1037,
		License_Management_Edit = 1038,
		License_Management_Delete = 1039,

		/// <summary>
		/// Problems Permission Roles
		/// </summary>
		Problem_View_My_Assigned = 1040,
		Problem_View_My_Authored = 1041,
		Problem_View_My_Groups = 1042,
		Problem_View_My_Location = 1043,
		Problem_View_All = 1044,
		Problem_Create_New = 1045,
		Problem_Add_Work_History = 1046,
		Problem_Edit_My_Assigned = 1047,
		Problem_Edit_My_Authored = 1048,
		Problem_Edit_My_Groups = 1049,
		Problem_Edit_My_Location = 1050,
		Problem_Edit_All = 1051,
		Problem_Change_Priority = 1052,
		Problem_Change_Status = 1053,
		Problem_Change_Impact = 1054,
		Problem_Change_Urgency = 1055,
		Problem_Publish = 1056,
		Problem_Route = 1057,
		Problem_Route_By_Group_Only = 1058,
		Problem_Delete = 1059,

		/// <summary>
		/// Change Permission Roles
		/// </summary>
		Change_View_My_Assigned = 1060,
		Change_View_My_Authored = 1061,
		Change_View_My_Groups = 1062,
		Change_View_My_Location = 1063,
		Change_View_All = 1064,
		Change_Create_New = 1065,
		Change_Add_Work_History = 1066,
		Change_Edit_My_Assigned = 1067,
		Change_Edit_My_Authored = 1068,
		Change_Edit_My_Groups = 1069,
		Change_Edit_My_Location = 1070,
		Change_Edit_All = 1071,
		Change_Change_Priority = 1072,
		Change_Change_Status = 1073,
		Change_Change_Impact = 1074,
		Change_Change_Urgency = 1075,
		Change_Route = 1076,
		Change_Route_By_Group_Only = 1077,
		/// <summary>
		/// Declared before Change_Delete even though 1082 is higher than 1078.
		/// </summary>
		Change_Use_Workflows = 1082,
		Change_Delete = 1078,

		/// <summary>
		/// Purchasing Permission Roles
		/// </summary>
		Purchasing_View_Requests = 1083,
		Purchasing_View_Orders = 1084,
		Purchasing_View_Products = 1085,
		Purchasing_Author_Requests = 1086,
		Purchasing_Author_Products = 1087,
		Purchasing_Author_Use_Templates = 1088,
		Purchasing_Edit_Requests = 1089,
		Purchasing_Edit_Orders = 1090,
        /// <summary>
        /// Uses 1147 while its neighbours are in the 1090s.
        /// </summary>
        Purchasing_Edit_Order_Line_Items = 1147,
		Purchasing_Edit_Products = 1091,
		Purchasing_Edit_Request_Status = 1092,
		Purchasing_Delete_Requests = 1093,
		Purchasing_Delete_Orders = 1094,
		Purchasing_Delete_Products = 1095,	

		/// <summary>
		/// Additonal Incident permissions
		/// </summary>
		Incident_Change_Impact = 1096,
		Incident_Change_Urgency = 1097,
		
		/// <summary>
		/// Outlook Blue Streak permissions (UI elements: tabs, views, charts, alerts)
		/// </summary>
		Tab_Create_Private = 1098,
		Tab_Create_Shared = 1099,
		View_Create_Private = 1100,
		View_Create_Shared = 1101,
		Chart_Create_Private = 1102,
		Chart_Create_Shared = 1103,

		/// <summary>
		/// Define the Headlines Permission Roles
		/// </summary>
		Headline_View = 1104,
		Headline_Create_New = 1105,
		Headline_Edit = 1106,
		Headline_Delete = 1107,

		/// <summary>
		/// Define the FAQ Permission Roles
		/// </summary>
		FAQ_View = 1108,
		FAQ_Create_New_Topics = 1109,
		FAQ_Create_New_FAQs = 1110,
		FAQ_Edit_Topics = 1111,
		FAQ_Edit_FAQs = 1112,
		FAQ_Delete_Topics = 1113,
		FAQ_Delete_FAQs = 1114,

		/// <summary>
		/// More Outlook Blue Streak permissions
		/// </summary>
		Alert_Create_Private = 1115,
		Alert_Create_Shared = 1116,
		Tab_Edit_Shared = 1117,
		View_Edit_Shared = 1118,
		Chart_Edit_Shared = 1119,
		Alert_Edit_Shared = 1120,
		Tab_Delete_Private = 1121,
		Tab_Delete_Shared = 1122,
		View_Delete_Private = 1123,
		View_Delete_Shared = 1124,
		Chart_Delete_Private = 1125,
		Chart_Delete_Shared = 1126,
		Alert_Delete_Private = 1127,
		Alert_Delete_Shared = 1128,

		/// <summary>
		/// More Outlook Bluestreak permissions - Part 2
		/// </summary>
		View_Create_Custom = 1129,

		/// <summary>
		/// Workflow approver permissions
		/// </summary>
		Incident_Change_Approvers = 1130,
		Change_Change_Approvers = 1131,
		Purchasing_Change_Approvers = 1132,

		/// Service Contract permissions
		Service_Contract_View_Active = 1133,
		Service_Contract_View_All = 1134,
		Service_Contract_Author_Create_New = 1135,
		Service_Contract_Author_Create_Courtesy_Tickets = 1136,
		Service_Contract_Edit_All = 1137,
		Service_Contract_Edit_Change_Company_Customer = 1138,
		Service_Contract_Edit_Change_Status = 1139,
        /// <summary>
        /// Declared before 1140 and 1141; only the value is stored, not the position.
        /// </summary>
        Service_Contract_Edit_Override_Used_Count = 1142,
        Service_Contract_Edit_Change_Hours_of_Operation = 1140,
        Service_Contract_Delete = 1141,
        /// <summary>
        /// Uses 1148 after the configuration-item codes 1143–1146 were already taken.
        /// </summary>
        Service_Contract_Edit_Expired_Contracts = 1148,

        /// Configuration Item permissions
        ConfigurationItem_View = 1143,
        ConfigurationItem_Edit = 1144,
        ConfigurationItem_Create = 1145,
        ConfigurationItem_Delete = 1146,
        /// <summary>
        /// This is the highest permission code in use, so the next new permission takes 1151. It
        /// may be declared in any group as long as its number is new.
        /// </summary>
        Asset_Edit_Used_Count = 1150,

		/// <summary>
		/// Articles Permission Roles
		/// </summary>
		ARTICLE_ADD_ITEM = 1151,
		ARTICLE_HTML_CODE_ADD_ITEM = 1152,
		ARTICLE_ARCH_ADD_ITEM = 1153,
		ARTICLE_ARCH_HTML_CODE_ADD_ITEM = 1154,
		ARTICLE_ADMIN_ARCH_ANALYST = 1155,
		ARTICLE_ADD_SHAREPOINT = 1156,
		ARTICLE_ARCH_ADD_SHAREPOINT = 1157,
		ARTICLE_CHANGE_USER_DATES = 1158,
		ARTICLE_ARCH_CHANGE_USER_DATES = 1159,
		ARTICLE_EDIT_ITEM = 1160,
		ARTICLE_COIC_ITEM = 1161,
		ARTICLE_HTML_CODE_ITEM = 1162,
		ARTICLE_ARCH_EDIT_ITEM = 1163,
		ARTICLE_ARCH_COIC_ITEM = 1164,
		ARTICLE_ARCH_HTML_CODE_ITEM = 1165,
		ARTICLE_EDIT_SHAREPOINT = 1166,
		ARTICLE_COIC_SHAREPOINT = 1167,
		ARTICLE_ARCH_EDIT_SHAREPOINT = 1168,
		ARTICLE_EDIT_USER_DATES = 1169,
		ARTICLE_COIC_USER_DATES = 1170,
		ARTICLE_ARCH_COIC_SHAREPOINT = 1171,

		/// <summary>
		/// Customer permissions on incidents, and incident mapping
		/// </summary>
		Customer_Incident_Author = 1172,
		Customer_Incident_Read_Only = 1173,
		Incident_Map = 1174,
		Incident_Unmap = 1175
    } //End of PermissionRoleTypes

} //End of namespace cSupport.Framework.Web
