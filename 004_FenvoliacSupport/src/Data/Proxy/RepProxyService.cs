using System;
using System.Data;
using System.Text;
using System.Web.Security;
using System.Web;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;

using mivaTix.Framework.Web;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Support Representative proxy service
	/// </summary>
	public class RepProxyService : DataProxyService
	{
		private const string DUPLICATE_LOGIN_MSG = "A support representative with the login \"{0}\" already exists.";

		#region Enums
		/// <summary>
		/// Enumeration defining the different methods for selecting the rep with the lowest workload.  This should
		/// always be kept in sync with the corresponding values in c.Support.Scripts.dbo.GET_REP_WITH_LOWEST_LOAD
		/// </summary>
		public enum WorkloadSelectionMethod
		{
			/// <summary>
			/// Select rep by rep name
			/// </summary>
			BY_NAME,
			/// <summary>
			/// Select rep by rep group
			/// </summary>
			BY_GROUP,
			/// <summary>
			/// Select rep by skill
			/// </summary>
			BY_SKILL,
			/// <summary>
			/// Select rep by location
			/// </summary>
			BY_LOCATION,
			/// <summary>
			/// Select rep by location and skill
			/// </summary>
			BY_LOCATION_BY_SKILL,
		}
		#endregion

		#region Properities

		/// <summary>
		/// Authenticate the rep based on login.  If the rep is not found, returns false
		/// </summary>
		/// <param name="login">The rep's login to authenticate</param>
		/// <param name="password">The rep's password to authenticate</param>
		/// <returns>True if the logins match</returns>
		public bool AuthenticateRep(string login, string password)
		{
			if(GetRepID(login,password) == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Returns a Support Reps DataSet based on the passed in ID
		/// </summary>
		/// <param name="intID">Represents the ID of the row to retrieve</param>
		/// <returns>Returns a Support Reps DataSet</returns>
		public DataSet GetRepDetails(int intID)
		{
			if(intID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intID");
			}
			else
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, intID);

				DataSet ds;
				das.Execute(CommandType.StoredProcedure, "GET_REP_DETAILS_ONE_ROW", "REPS", out ds );
				das.ClearParameters();

				return ds;
			}
		}

		/// <summary>
		/// Returns a DataSet with license limited information about a support rep.  This can be used to display rep contact
		/// information on the portal without revealing email address or phone.
		/// </summary>
		/// <param name="intID">ID of the rep to retrieve.</param>
		/// <returns>Returns a Support Reps DataSet</returns>
		public DataSet GetLimitedRepDetails(int intID)
		{
			if(intID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intID");
			}
			else
			{
				das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, intID);

				DataSet ds;
				das.Execute(CommandType.StoredProcedure, "GET_LIMITED_REP_DETAILS", "REPS", out ds );
				das.ClearParameters();

				return ds;
			}
		}

		/// <summary>
		/// Returns a DataSet that holds the rep information for the recipients of an incident band email
		/// </summary>
		/// <param name="intEmailID">Represents the ID of the band email</param>
		/// <returns>Returns a Support Rep DataSet</returns>
		public DataSet GetRepInfoForIncidentEmail(int intEmailID)
		{
			if(intEmailID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intEmailID");
			}
			else
			{
				das.AddParameter("@email_id", ParameterDirection.Input, ParameterType.Int, 4, intEmailID);

				DataSet ds;
				das.Execute(CommandType.StoredProcedure, "GET_REP_INFO_FOR_INCIDENT_EMAIL", "REPS", out ds );
				das.ClearParameters();

				return ds;
			}
		}

		/// <summary>
		/// Returns a DataSet that holds the rep information for the recipients of a problem band email
		/// </summary>
		/// <param name="intEmailID">Represents the ID of the band email</param>
		/// <returns>Returns a Support Rep DataSet</returns>
		public DataSet GetRepInfoForProblemEmail(int intEmailID)
		{
			if(intEmailID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intEmailID");
			}
			else
			{
				das.AddParameter("@email_id", ParameterDirection.Input, ParameterType.Int, 4, intEmailID);

				DataSet ds;
				das.Execute(CommandType.StoredProcedure, "GET_REP_INFO_FOR_PROBLEM_EMAIL", "REPS", out ds );
				das.ClearParameters();

				return ds;
			}
		}

		/// <summary>
		/// Returns a DataSet that holds the rep information for the recipients of a change band email
		/// </summary>
		/// <param name="intEmailID">Represents the ID of the band email</param>
		/// <returns>Returns a Support Rep DataSet</returns>
		public DataSet GetRepInfoForChangeEmail(int intEmailID)
		{
			if(intEmailID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intEmailID");
			}
			else
			{
				das.AddParameter("@email_id", ParameterDirection.Input, ParameterType.Int, 4, intEmailID);

				DataSet ds;
				das.Execute(CommandType.StoredProcedure, "GET_REP_INFO_FOR_CHANGE_EMAIL", "REPS", out ds );
				das.ClearParameters();

				return ds;
			}
		}

		/// <summary>
		/// Gets the fullname and email address of the specified rep.
		/// </summary>
		/// <param name="intID">ID of rep to retrieve name and email for.</param>
		/// <returns></returns>
		public DataSet GetRepNamesAndEmailAddresses(int intID)
		{
			// A somewhat clunky way of returning a null dataset rather than throwing an exception.  Callers rely on
			// a null dataset being returned if the passed in id is 0.
			if (intID == 0)
			{
				return null;
			}

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, intID);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "GET_REP_NAMES_AND_EMAILS", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Authenticates support rep.
		/// Returns rep's id, or 0 if the rep was not authenticated.
		/// </summary>
		/// <param name="login"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public int GetRepID(string login, string password)
		{
			int myInt = 0;

			das.AddParameter("@login", ParameterDirection.Input, ParameterType.NVarChar, 50, login);
			das.AddParameter("@password", ParameterDirection.Input, ParameterType.NVarChar, 50, password);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "AUTHENTICATE_REP");

			das.GetParameterValue("@return", out myInt);

			das.ClearParameters();

			return myInt;
		}

		/// <summary>
		/// Gets all support reps for the current tenant ordered by last then first name.
		/// </summary>
		/// <returns></returns>
		public DataSet GetAllRepsByFullName()
		{
			DataSet ds;

			das.Execute(CommandType.StoredProcedure, "GET_ALL_REPS_BY_FULL_NAME", "REPS", out ds);

			return ds;
		}

		/// <summary>
		/// Gets a rep's id based on their login name.
		/// </summary>
		/// <param name="loginName">Login name to query for.</param>
		/// <returns>Rep's id, or 0 if rep not found.</returns>
		public int GetRepIDForLogin(string loginName)
		{
			DataSet repDS = null;

			int repID = 0;

			if (loginName == null || loginName.Trim().Equals(""))
			{
				throw new ArgumentException("loginName may not be empty", "loginName");
			}

			das.AddParameter("@loginName", ParameterDirection.Input, ParameterType.NVarChar, 100, loginName);

			das.Execute(CommandType.StoredProcedure, "REP_GET_ID_FOR_LOGIN", "REPS", out repDS);

			das.ClearParameters();

			if (repDS != null && repDS.Tables.Count > 0 && repDS.Tables[0].Rows.Count > 0)
			{
				repID = (int) repDS.Tables[0].Rows[0]["ID"];
			}

			return repID;
		}

		/// <summary>
		/// Set rep to have the specified roles.  Passed in set overrides any previous roles rep may have had.
		/// </summary>
		/// <param name="repID">ID of rep to set roles for.</param>
		/// <param name="roles">Roles to set.</param>
		public void SetRepRoles(int repID, AuthorizationRoles roles)
		{
			das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, repID);
			das.AddParameter("@roles", ParameterDirection.Input, ParameterType.Image, 0, roles.SerializeRoles());
			das.Execute(CommandType.StoredProcedure, "SAVE_REP_ROLES");

			if (HttpContext.Current != null)
			{
				CurrentRepProxyService.ResetSupportRepresentative(repID);
			}

			das.ClearParameters();
		}

		/// <summary>
		/// Gets a populated SupportRepresentative object with the specified identifier.
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public Fenvolia.cSupport.DomainObjects.SupportRepresentative Get(int identifier)
		{
			DataSet ds = null;

			das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, identifier);

			das.Execute(CommandType.StoredProcedure, "GET_REP_DETAILS", "GROUPS", out ds);

			das.ClearParameters();

			Fenvolia.cSupport.DomainObjects.SupportRepresentative theRep = new Fenvolia.cSupport.DomainObjects.SupportRepresentative();

			int repTableIndex = 0;
			int firstManagerTableIndex = 1;
			int secondManagerTableIndex = 2;
			int primaryGroupTableIndex = 3;
			int managerTableIndex = 4;
			int rolesTableIndex = 5;
			int skillsTableIndex = 6;

			//general rep attributes
			theRep.SetIdentifier(GetIntValue(ds, repTableIndex, 0, "ID", 0));
			theRep.Guid = GetGuidValue(ds, repTableIndex, 0, "GUID");
			theRep.FirstName = GetStringValue(ds, repTableIndex, 0, "FNAME", "");
			theRep.LastName = GetStringValue(ds, repTableIndex, 0, "LNAME", "");
			theRep.Phone = GetStringValue(ds, repTableIndex, 0, "PHONE", "");
			theRep.Fax = GetStringValue(ds, repTableIndex, 0, "FAX", "");
			theRep.Cellular = GetStringValue(ds, repTableIndex, 0, "CELLULAR", "");
			theRep.Pager = GetStringValue(ds, repTableIndex, 0, "PAGER", "");
			theRep.Email = GetStringValue(ds, repTableIndex, 0, "EMAIL", "");
			theRep.IMAddress = GetStringValue(ds, repTableIndex, 0, "IM", "");
			theRep.LocationIdentifier = GetIntValue(ds, repTableIndex, 0, "ID_LOCATION", 0);
			theRep.SupportCenterIdentifier = GetIntValue(ds, repTableIndex, 0, "ID_SUPPORT_CENTER", 0);
			
			theRep.IsAdmin = GetBoolValue(ds, repTableIndex, 0, "IS_ADMIN", false);
			theRep.IsAvailable = GetBoolValue(ds, repTableIndex, 0, "IS_AVAILABLE", false);
			theRep.IsKBAdmin = GetBoolValue(ds, repTableIndex, 0, "IS_KB_ADMIN", false);
			theRep.IsVendor = GetBoolValue(ds, repTableIndex, 0, "IS_VENDOR", false);
			theRep.ShowConfigTab = GetBoolValue(ds, repTableIndex, 0, "SHOW_CONFIG_TAB", false);
			theRep.UseSilverlightCharts = GetBoolValue(ds, repTableIndex, 0, "USE_SILVERLIGHT_CHARTS", false);

			theRep.AllowIncidentDataOverride = GetBoolValue(ds, repTableIndex, 0, "ALLOW_INC_DATA_OVERRIDE", false);
			theRep.AllowApproverOverride = GetBoolValue(ds, repTableIndex, 0, "ALLOW_APPROVER_OVERRIDE", false);
			theRep.LoginName = GetStringValue(ds, repTableIndex, 0, "LOGIN", "");
			theRep.Password = GetStringValue(ds, repTableIndex, 0, "PASSWORD", "");
			theRep.HomeView = GetStringValue(ds, repTableIndex, 0, "HOME_VIEW", "");
			theRep.AllowMobileAccess = GetBoolValue(ds, repTableIndex, 0, "ALLOW_MOBILE_ACCESS", false);

			theRep.AvatarImageId = GetIntValue(ds, repTableIndex, 0, "ID_USER_AVATAR_IMAGE", 0);

			if (DataSetContainsRows(ds) && !ds.Tables[repTableIndex].Rows[0].IsNull("TIME_ZONE_KEY"))
			{
				String timeZoneKey = (String)ds.Tables[repTableIndex].Rows[0]["TIME_ZONE_KEY"];
				theRep.TimeZone = SysConfig.Global.TimeZoneCollection[timeZoneKey];
			}
			else
			{
				theRep.TimeZone = Fenvolia.Globalization.WorldTimeZone.LocalTimeZone;
			}

			theRep.FirstPersonToNotifyIdentifier = GetIntValue(ds, firstManagerTableIndex, 0, "ID", 0);
			theRep.FirstPersonToNotifyName = GetStringValue(ds, firstManagerTableIndex, 0, "FULL_NAME", "");
			
			theRep.SecondPersonToNotifyIdentifier = GetIntValue(ds, secondManagerTableIndex, 0, "ID", 0);
			theRep.SecondPersonToNotifyName = GetStringValue(ds, secondManagerTableIndex, 0, "FULL_NAME", "");
			
			theRep.PrimaryGroupIdentifier = GetIntValue(ds, primaryGroupTableIndex, 0, "ID", 0);
			theRep.PrimaryGroupName = GetStringValue(ds, primaryGroupTableIndex, 0, "GROUP_NAME", "");

			if (theRep.Identifier > 0)
			{
				Fenvolia.cSupport.Entities.LoadSpans.GroupLoadSpan allGroups = new GroupLoadSpan(false);
				allGroups.Name.Load = true;

				Fenvolia.cSupport.Entities.SupportRepresentative repEntity = new Fenvolia.cSupport.Entities.SupportRepresentative(theRep.Identifier);
				repEntity.Guid = theRep.Guid;

				theRep.Groups = GroupCollectionService.GetGroupsForMember(repEntity, allGroups);
			}
			
			//managers in the same location
			theRep.Managers = ds.Tables[managerTableIndex];
			
			if (ds.Tables[rolesTableIndex].Rows.Count > 0)
			{
				theRep.Roles.DeserializeRoles((byte[]) ds.Tables[rolesTableIndex].Rows[0]["ROLES"]);
			}

			//skills
			theRep.Skills = ds.Tables[skillsTableIndex];
			
			return theRep;
		}

		/// <summary>
		/// Gets a dataset containing a flat view of the values onto which RepConfigView is bound.
		/// </summary>
		/// <returns></returns>
		public DataSet GetRepConfigView()
		{
			return GetRepConfigView(false);
		}

		/// <summary>
		/// Get rep list view containing roles top level roles the rep has.  
		/// </summary>
		/// <returns></returns>
		public DataSet GetRepConfigView(bool includeRoles)
		{
			StringBuilder stmtRepsForConfig = new StringBuilder();

			stmtRepsForConfig.AppendFormat("SELECT r.{0}, {1}, {2}, CASE {3}	WHEN 1 THEN 'Yes' ELSE 'No' END AS 'AVAILABLE', ", RepDataDefinitions.FIELD_ID, RepDataDefinitions.FIELD_FNAME, RepDataDefinitions.FIELD_LNAME, RepDataDefinitions.FIELD_IS_AVAILABLE);
			stmtRepsForConfig.AppendFormat("(SELECT {0} FROM {1} AS g WHERE g.{2} = r.{3}) AS 'PRIMARY_GROUP' ", GroupDataDefinitions.FIELD_NAME, GroupDataDefinitions.TABLE, GroupDataDefinitions.FIELD_ID, RepDataDefinitions.FIELD_ID_DEFAULT_GROUP);

			if (includeRoles)
			{
				stmtRepsForConfig.AppendFormat(", role.ROLES, {0}, {1}, {2} ", RepDataDefinitions.FIELD_IS_ADMIN, RepDataDefinitions.FIELD_IS_KB_ADMIN, RepDataDefinitions.FIELD_ALLOW_INC_DATA_OVERRIDE);
			}

			stmtRepsForConfig.AppendFormat("FROM {0} AS r", RepDataDefinitions.TABLE);

			if (includeRoles)
			{
				stmtRepsForConfig.Append(" LEFT OUTER JOIN AUTHORIZATION_ROLES AS role ON role.ID_REP = r.ID");
			}

			stmtRepsForConfig.AppendFormat(" WHERE r.{0} != 1 ORDER BY r.{1}, r.{2}", RepDataDefinitions.FIELD_PENDING_DELETION, RepDataDefinitions.FIELD_FNAME, RepDataDefinitions.FIELD_LNAME);

			return ExecuteQuery(stmtRepsForConfig.ToString());
		}

		/// <summary>
		/// Returns a roles dataset for use in the new portal. The main difference is that deeper levels than level one are flattened to one dimension
		/// with all the required information.
		/// </summary>
		public DataSet GetFlatRolesDataSet()
		{
			DataSet ds = GetRepConfigView(true);

			DataTable newTable; 
			newTable = new DataTable("REPS");

			newTable.Columns.AddRange(new DataColumn[] {new DataColumn("ID", typeof(int)),
														new DataColumn("FNAME", typeof(string)),
														new DataColumn("LNAME", typeof(string)),
														new DataColumn("PRIMARY_GROUP", typeof(string)),
														new DataColumn("MODULE", typeof(string)),
														new DataColumn("PERMISSION", typeof(string))});
 
			object[] baseValues = null;
			DataRow newRep = null;
			byte[] rolesBytes= null;
			AuthorizationRoles repRoles = null;

			foreach (DataRow nextRep in ds.Tables[0].Rows)
			{
				baseValues = new object[4];
				baseValues[0] = nextRep[0];
				baseValues[1] = nextRep[1];
				baseValues[2] = nextRep[2];
				baseValues[3] = nextRep[4];

				if (nextRep[RepDataDefinitions.FIELD_IS_ADMIN].ToString().Equals("True"))
				{
					newRep = newTable.NewRow();
					newRep.ItemArray = baseValues;
					newRep["MODULE"] = "Configuration";
					newRep["PERMISSION"] = "Administrator";
					newTable.Rows.Add(newRep);
				}
				if (nextRep[RepDataDefinitions.FIELD_IS_KB_ADMIN].ToString().Equals("True"))
				{
					newRep = newTable.NewRow();
					newRep.ItemArray = baseValues;
					newRep["MODULE"] = "Knowledge";
					newRep["PERMISSION"] = "Approver";
					newTable.Rows.Add(newRep);
				}
				if (nextRep[RepDataDefinitions.FIELD_ALLOW_INC_DATA_OVERRIDE].ToString().Equals("True"))
				{
					newRep = newTable.NewRow();
					newRep.ItemArray = baseValues;
					newRep["MODULE"] = "Incident Data Override";
					newRep["PERMISSION"] = "Allowed";
					newTable.Rows.Add(newRep);
				}
				try
				{
					rolesBytes = (byte[])nextRep["ROLES"];
					repRoles = new AuthorizationRoles();
					repRoles.DeserializeRoles(rolesBytes);
					if (repRoles.Count == 0)
					{
						newRep = newTable.NewRow();
						newRep.ItemArray = baseValues;
						newTable.Rows.Add(newRep);
					}
					else
					{
						foreach (AuthorizationRoleInfo role in repRoles)
						{
                            if (role.Module.DisplayName != "")
                            {
                                if (!role.IsFullyDefined) // this should never happen
                                {
                                    continue;
                                }

                                switch ((ModuleRoleTypes)role.Module.EnumValue)
                                {
                                    case ModuleRoleTypes.Changes:
                                        if (!SysConfig.Global.UseChangeManagement)
                                        {
                                            continue;
                                        }
                                        break;
                                    case ModuleRoleTypes.Problems:
                                        if (!SysConfig.Global.UseProblemManagement)
                                        {
                                            continue;
                                        }
                                        break;

                                    case ModuleRoleTypes.Purchasing:
                                        if (!SysConfig.Global.UsePurchasing)
                                        {
                                            continue;
                                        }
                                        break;
                                    case ModuleRoleTypes.Assets:
                                        if (!SysConfig.Asset.Enabled)
                                        {
                                            continue;
                                        }
                                        break;
                                    case ModuleRoleTypes.ConfigurationItems:
                                        if (!SysConfig.Global.UseCMDB)
                                        {
                                            continue;
                                        }
                                        break;
                                    case ModuleRoleTypes.Incidents:
                                    case ModuleRoleTypes.Archive:
                                    case ModuleRoleTypes.Headlines:
                                    case ModuleRoleTypes.FAQs:
                                        if (SysConfig.License.IsAssetManagementOnly)
                                            continue;
                                        break;
                                    case ModuleRoleTypes.ServiceContracts:
                                        if (SysConfig.License.IsAssetManagementOnly || !SysConfig.Global.UseServiceContracts)
                                            continue;
                                        break;
                                    case ModuleRoleTypes.Survey:
                                        if (SysConfig.License.IsAssetManagementOnly || !SysConfig.Survey.Enabled)
                                            continue;
                                        break;

                                    default:
                                        break;
                                }

                                newRep = newTable.NewRow();
                                newRep.ItemArray = baseValues;
                                newRep["MODULE"] = role.Module.DisplayName;
                                if (role.AccessLevel.DisplayName != "")
                                {
                                    newRep["PERMISSION"] = role.AccessLevel.DisplayName;
                                    if (role.Permission.DisplayName != "")
                                    {
                                        newRep["PERMISSION"] = newRep["PERMISSION"] + ": " + role.Permission.DisplayName;
                                    }
                                }
                                newTable.Rows.Add(newRep); 
                            }
						}
					}
				}
				catch
				{ // bad role, just add a new row
					newRep = newTable.NewRow();
					newRep.ItemArray = baseValues;
					newTable.Rows.Add(newRep);
				}
			}
			return new DataSet() { Tables = { newTable} };
		}

		/// <summary>
		/// Returns a dataset containing a single row with the specified rep's information.  Used to display rep information on the staff database search screen.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetRepByID(int id)
		{
			DataSet ds = null;

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			das.Execute(CommandType.StoredProcedure, "GET_REP_BY_ID", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a dataset containing a single row with the specified rep's group and location information.  Used to retrieve the primary group and location so that 
		/// they may be added to the staff information table when a rep is selected in the database search screens.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet GetRepGroupsAndLocationByID(int id)
		{
			DataSet ds = null;

			das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, id);
			das.Execute(CommandType.StoredProcedure, "GET_REP_GROUP_AND_LOCATION_BY_ID", "GET_REP_GROUP_AND_LOCATION_BY_ID", out ds);
			das.ClearParameters();

			return ds;
		}


		/// <summary>
		/// Returns a dataset with the fullname of each rep in the rep table and the name of their primary group.
		/// </summary>
		/// <returns></returns>
		public DataSet GetAllRepsWithGroupNames()
		{
			DataSet ds;

			das.Execute(CommandType.StoredProcedure, "GET_ALL_REPS_WITH_GROUP_NAMES", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Get all reps meeting the criteria specified in the where clause.  This method is used to populate the staff database search grid.
		/// </summary>
		/// <param name="whereClause"></param>
		/// <returns>Dataset containing REPS table and GROUPS table, which contains the group name of each group the rep is currently a member of.</returns>
		public DataSet GetAllRepsWhere(string whereClause)
		{
			DataSet ds;

			StringBuilder getRepsSQL = new StringBuilder("SELECT * FROM (");
			getRepsSQL.Append("SELECT rep.ID, rep.FNAME, rep.LNAME, rep.EMAIL, rep.PHONE, rep.IS_VENDOR, rep.ID_CONFIGURATION_ITEM, locations.LOCATION_NAME, groups.GROUP_NAME, ");
			getRepsSQL.Append("(SELECT SC.SUPPORT_CENTER_NAME FROM REP_SUPPORT_CENTERS RS INNER JOIN SUPPORT_CENTERS SC ON SC.ID = RS.ID_SUPPORT_CENTER WHERE RS.ID_REP = REP.ID) AS SUPPORTCENTER ");
			getRepsSQL.Append("FROM REPS rep INNER JOIN GROUPS groups ON groups.ID = rep.ID_DEFAULT_GROUP LEFT OUTER JOIN LOCATIONS locations ON locations.ID = rep.ID_LOCATION ");
			getRepsSQL.Append("WHERE groups.PENDING_DELETION != 1 AND rep.PENDING_DELETION != 1 AND rep.EMAIL != '' AND rep.EMAIL IS NOT NULL) as dr WHERE ");
			getRepsSQL.Append(whereClause);
			getRepsSQL.Append(" ORDER BY LNAME, FNAME");

			das.Execute(CommandType.Text, getRepsSQL.ToString(), "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Gets a list of all reps for the grid on the admin/stafflist.asp page
		/// </summary>
		/// <returns></returns>
		public DataSet GetAllRepsForDisplay()
		{
			DataSet ds;

			das.Execute(CommandType.Text, "GET_ALL_REPS_FOR_DISPLAY","REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a dataset of all available reps with their group names.
		/// </summary>
		/// <returns></returns>
		public DataSet GetAvailableRepsWithGroups()
		{
			return GetAvailableRepsWithGroups(0);
		}
		public DataSet GetAvailableRepsWithGroups(int intRepIDToExclude)
		{
			return GetAvailableRepsWithGroups(intRepIDToExclude, 0);
		}
		public DataSet GetAvailableRepsWithGroups(int intRepIDToExclude, int intCurrentRep)
		{
			if (intRepIDToExclude > 0)
			{
				das.AddParameter("@intRepIDToExclude", ParameterDirection.Input, ParameterType.Int, 4, intRepIDToExclude);
			}
			if (intCurrentRep > 0)
			{
				das.AddParameter("@intCurrentRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRep);
			}
			DataSet ds;

			das.Execute(CommandType.StoredProcedure, "GET_AVAILABLE_REPS_WITH_GROUPS", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a dataset of all reps in the group.  This excludes any reps with fewer than two avaialable licenses.
		/// </summary>
		/// <param name="intGroupID"></param>
		/// <returns></returns>
		public DataSet GetAvailableRepsInGroup(int intGroupID)
		{
			return GetAvailableRepsInGroup(intGroupID, 0, 0);
		}
		public DataSet GetAvailableRepsInGroup(int intGroupID, int intRepIDToExclude)
		{
			return GetAvailableRepsInGroup(intGroupID, intRepIDToExclude, 0);
		}
		public DataSet GetAvailableRepsInGroup(int intGroupID, int intRepIDToExclude, int intCurrentRepID)
		{
			if(intGroupID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intID");
			}
			
			das.AddParameter("@intGroupID", ParameterDirection.Input, ParameterType.Int, 4, intGroupID);
			
			if(intRepIDToExclude > 0)
			{
				das.AddParameter("@intRepIDToExclude", ParameterDirection.Input, ParameterType.Int, 4, intRepIDToExclude);
			}
			if(intCurrentRepID > 0)
			{
				das.AddParameter("@intCurrentRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRepID);
			}
			DataSet ds;
			
			das.Execute(CommandType.StoredProcedure, "GET_AVAILABLE_REPS_IN_GROUP", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a DataSet with all available reps with a specified skill ID
		/// </summary>
		/// <param name="intCategoryID"></param>
		/// <returns></returns>
		public DataSet GetAvailableRepsContainingSkill(int intCategoryID)
		{
			return GetAvailableRepsContainingSkill(intCategoryID, 0, 0);
		}

		public DataSet GetAvailableRepsContainingSkill(int intCategoryID, int intRepIDToExclude)
		{
			return GetAvailableRepsContainingSkill(intCategoryID, intRepIDToExclude, 0);
		}
		
		public DataSet GetAvailableRepsContainingSkill(int intCategoryID, int intRepIDToExclude, int intCurrentRep)
		{
			if(intCategoryID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intID");
			}
			
			das.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int, 4, intCategoryID);
			
			if(intRepIDToExclude > 0)
			{
				das.AddParameter("@intRepIDToExclude", ParameterDirection.Input, ParameterType.Int, 4, intRepIDToExclude);
			}
			if(intCurrentRep > 0)
			{
				das.AddParameter("@intCurrentRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRep);
			}
			DataSet ds;
			
			das.Execute(CommandType.StoredProcedure, "GET_AVAILABLE_REPS_CONTAINING_SKILL", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a dataset of all reps in the location.  This excludes any reps with fewer than two avaialable licenses.
		/// </summary>
		/// <param name="intLocationID"></param>
		/// <returns></returns>
		public DataSet GetAvailableRepsInLocation(int intLocationID)
		{
			return GetAvailableRepsInLocation(intLocationID, 0, 0);
		}
		public DataSet GetAvailableRepsInLocation(int intLocationID, int intRepIDToExclude)
		{
			return GetAvailableRepsInLocation(intLocationID, intRepIDToExclude, 0);
		}
		public DataSet GetAvailableRepsInLocation(int intLocationID, int intRepIDToExclude, int intCurrentRepID)
		{
			if(intLocationID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intID");
			}
			
			das.AddParameter("@intLocationID", ParameterDirection.Input, ParameterType.Int, 4, intLocationID);
			
			if(intRepIDToExclude > 0)
			{
				das.AddParameter("@intRepIDToExclude", ParameterDirection.Input, ParameterType.Int, 4, intRepIDToExclude);
			}
			if(intCurrentRepID > 0)
			{
				das.AddParameter("@intCurrentRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRepID);
			}
			DataSet ds;
			
			das.Execute(CommandType.StoredProcedure, "GET_AVAILABLE_REPS_IN_LOCATION", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Returns a DataSet of all available reps in a location with a specified skill
		/// </summary>
		/// <param name="intLocationID"></param>
		/// <param name="intCategoryID"></param>
		/// <returns></returns>
		public DataSet GetAvailableRepsByLocationContainingSkill(int intLocationID, int intCategoryID)
		{
			return GetAvailableRepsByLocationContainingSkill(intLocationID, intCategoryID, 0, 0);
		}

		public DataSet GetAvailableRepsByLocationContainingSkill(int intLocationID, int intCategoryID, int intRepIDToExclude)
		{
			return GetAvailableRepsByLocationContainingSkill(intLocationID, intCategoryID, intRepIDToExclude, 0);
		}
		
		public DataSet GetAvailableRepsByLocationContainingSkill(int intLocationID, int intCategoryID, int intRepIDToExclude, int intCurrentRepID)
		{
			if(intLocationID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intLocationID");
			}
			
			if(intCategoryID == 0)
			{
				throw new ArgumentException("The ID parameter may not be 0.","intCategoryID");
			}
			
			das.AddParameter("@locationID", ParameterDirection.Input, ParameterType.Int, 4, intLocationID);
			das.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int, 4, intCategoryID);
			
			if(intRepIDToExclude > 0)
			{
				das.AddParameter("@intRepIDToExclude", ParameterDirection.Input, ParameterType.Int, 4, intRepIDToExclude);
			}
			if(intCurrentRepID > 0)
			{
				das.AddParameter("@intCurrentRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRepID);
			}
			DataSet ds;
			
			das.Execute(CommandType.StoredProcedure, "GET_AVAILABLE_REPS_BY_LOCATION_CONTAINING_SKILL", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}


		/// <summary>
		/// Gets the rep with the lowest workload using the business rule for the new workitem type.  Only gets reps with access
		/// to the the current work item type
		/// </summary>
		/// <param name="curRepID"></param>
		/// <param name="workItem"></param>
		/// <param name="excludeCurAssigneeOnly"></param>
		/// <returns></returns>
		public DataSet GetRepWithLowestWorkload(int curRepID, IEscalationContainer workItem, bool excludeCurAssigneeOnly)
		{
			return GetRepWithLowestWorkload(curRepID, WorkloadSelectionMethod.BY_NAME, 0, 0, workItem, excludeCurAssigneeOnly, 0);
		}

		/// <summary>
		/// Gets the rep with the lowest workload using the business rule for the new workitem type.  Only gets reps with access
		/// to the the current work item type
		/// </summary>
		/// <param name="curRepID"></param>
		/// <param name="routingMethod"></param>
		/// <param name="routingKey"></param>
		/// <param name="workItem"></param>
		/// <param name="excludeCurAssigneeOnly"></param>
		/// <returns></returns>
		public DataSet GetRepWithLowestWorkload(int curRepID, WorkloadSelectionMethod routingMethod, int routingKey, IEscalationContainer workItem, bool excludeCurAssigneeOnly)
		{
			return GetRepWithLowestWorkload(curRepID, routingMethod, routingKey, 0, workItem, excludeCurAssigneeOnly, 0);
		}

		/// <summary>
		/// Gets the rep with the lowest workload using the business rule for the new workitem type.  Only gets reps with access
		/// to the the current work item type
		/// </summary>
		/// <param name="curRepID"></param>
		/// <param name="routingMethod"></param>
		/// <param name="routingKey"></param>
		/// <param name="secondaryRoutingKey"></param>
		/// <param name="workItem"></param>
		/// <param name="excludeCurAssigneeOnly"></param>
		/// <returns></returns>
		public DataSet GetRepWithLowestWorkload(int curRepID, WorkloadSelectionMethod routingMethod, int routingKey, int secondaryRoutingKey, IEscalationContainer workItem, bool excludeCurAssigneeOnly)
		{
			return GetRepWithLowestWorkload(curRepID, routingMethod, routingKey, secondaryRoutingKey, workItem, excludeCurAssigneeOnly, 0);
		}

		/// <summary>
		/// Gets the rep with the lowest workload using the business rule for the new workitem type.  Only gets reps with access
		/// to the the current work item type
		/// </summary>
		/// <param name="curRepID"></param>
		/// <param name="routingMethod"></param>
		/// <param name="routingKey"></param>
		/// <param name="secondaryRoutingKey"></param>
		/// <param name="workItem"></param>
		/// <param name="excludeCurAssigneeOnly"></param>
		/// <param name="intCurrentRepID"></param>
		/// <returns></returns>
		public DataSet GetRepWithLowestWorkload(int curRepID, WorkloadSelectionMethod routingMethod, int routingKey, int secondaryRoutingKey, IEscalationContainer workItem, bool excludeCurAssigneeOnly, int intCurrentRepID)
		{
			DataSet ds = null;

			das.AddParameter("@intCurAssigneeID", ParameterDirection.Input, ParameterType.Int, 4, curRepID);
			if (workItem.Identifier != 0) // Pass it in ony if its an existing record - Used for determining permissions on approval and view
			{
				das.AddParameter("@workItemID", ParameterDirection.Input, ParameterType.Int, 4, workItem.Identifier);
			}
			das.AddParameter("@routingMethod", ParameterDirection.Input, ParameterType.NVarChar, 20, routingMethod.ToString());
			das.AddParameter("@routingKey", ParameterDirection.Input, ParameterType.Int, 4, routingKey);
			das.AddParameter("@secondaryRoutingKey", ParameterDirection.Input, ParameterType.Int, 4, secondaryRoutingKey);
			das.AddParameter("@excludeCurAssigneeOnly", ParameterDirection.Input, ParameterType.Bit, 1, excludeCurAssigneeOnly);
			if (intCurrentRepID > 0)
			{
				das.AddParameter("@intCurLoggedInRepID", ParameterDirection.Input, ParameterType.Int, 4, intCurrentRepID);
			}

			int integer = -1;
			if (workItem is Incident)
			{
				integer = 0;
			}
			else if (workItem is Change)
			{
				integer = 1;
			}
			else if (workItem is Problem)
			{
				integer = 2;
			}
			das.AddParameter("@workItemType", ParameterDirection.Input, ParameterType.Int, 4, integer);

			das.Execute(CommandType.StoredProcedure, "GET_REP_WITH_LOWEST_LOAD", "REPS", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Retrieves a rep's email based on the rep's ID.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetRepEmail(int id)
		{
			DataSet repDS;

			string sql = "SELECT Email FROM REPS WHERE ID = " + id;

			repDS = ExecuteQuery(sql);

			if (repDS.Tables[0].Rows.Count != 0)
			{
				DataRow repRow;
				string repEmail;

				repRow = repDS.Tables[0].Rows[0];
				repEmail = repRow[RepDataDefinitions.FIELD_EMAIL].ToString();

				return repEmail;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Retrieves a rep's fname and lname id based on the rep's ID.
		/// </summary>
		/// <param name="repID"></param>
		/// <returns></returns>
		public string GetRepFullName(int repID)
		{
			DataSet repDS = null;

			string repName = "";

			string strSQL = String.Format("SELECT RTRIM(LTRIM({0} + ' ' + {1})) FROM {2} WHERE {3} = {4}", RepDataDefinitions.FIELD_FNAME, RepDataDefinitions.FIELD_LNAME, RepDataDefinitions.TABLE, RepDataDefinitions.FIELD_ID, repID);

			das.Execute(CommandType.Text, strSQL, RepDataDefinitions.TABLE, out repDS);

			if (repDS.Tables[0].Rows.Count > 0)
			{
				repName = repDS.Tables[0].Rows[0][0].ToString();
			}

			return repName;
		}

		/// <summary>
		/// Persists a SupportRepresentative object.  This creates or updates the database record for the object.
		/// </summary>
		/// <param name="supportRep"></param>
		/// <returns>Returns the supportrep's id</returns>
		public int Save(Fenvolia.cSupport.DomainObjects.SupportRepresentative supportRep)
		{
			// Track whether this save is on creation to add default component after save.
			bool createdRegularSupportRep = (supportRep.Identifier == 0);

			try
			{
				TransactionManager.BeginTransaction();

				das.AddParameter("@password", ParameterDirection.Input, ParameterType.NVarChar, 50, HashPassword(supportRep.Password));
				das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Identifier);
				das.AddParameter("@cellular", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.Cellular);
				das.AddParameter("@email", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.Email);
				das.AddParameter("@fax", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.Fax);
				das.AddParameter("@fname", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.FirstName);
				das.AddParameter("@lname", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.LastName);
				das.AddParameter("@im", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.IMAddress);
				das.AddParameter("@timeZone", ParameterDirection.Input, ParameterType.NVarChar, 300, supportRep.TimeZone.KeyName);

				
				if (supportRep.LocationIdentifier != 0)
				{
					das.AddParameter("@locationID", ParameterDirection.Input, ParameterType.Int, 4, supportRep.LocationIdentifier);
				}

				if (supportRep.AvatarImageId != 0)
				{
					das.AddParameter("@avatarImageID", ParameterDirection.Input, ParameterType.Int, 4, supportRep.AvatarImageId);
				}

				if (supportRep.SupportCenterIdentifier != 0)
				{
					das.AddParameter("@supportCenterID", ParameterDirection.Input, ParameterType.Int, 4, supportRep.SupportCenterIdentifier);
				}
				das.AddParameter("@isAdmin", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.IsAdmin);
				das.AddParameter("@isAvailable", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.IsAvailable);
				das.AddParameter("@allowIncDataOverride", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.AllowIncidentDataOverride);
				if (SysConfig.Incident.Approvals.Enabled)
				{
					das.AddParameter("@allowApproverOverride", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.AllowApproverOverride);
				}
				das.AddParameter("@isKBAdmin", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.IsKBAdmin);
				das.AddParameter("@login", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.LoginName);
				das.AddParameter("@mgr1Id", ParameterDirection.Input, ParameterType.Int, 4, supportRep.FirstPersonToNotifyIdentifier);
				das.AddParameter("@mgr2Id", ParameterDirection.Input, ParameterType.Int, 4, supportRep.SecondPersonToNotifyIdentifier);
				das.AddParameter("@pager", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.Pager);
				
				das.AddParameter("@phone", ParameterDirection.Input, ParameterType.NVarChar, 50, supportRep.Phone);
				das.AddParameter("@primaryGroupId", ParameterDirection.Input, ParameterType.Int, 4, supportRep.PrimaryGroupIdentifier);
				das.AddParameter("@guid", ParameterDirection.Input, ParameterType.UniqueIdentifier, 16, supportRep.Guid);
				das.AddParameter("@isVendor", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.IsVendor);
				das.AddParameter("@allowMobileAccess", ParameterDirection.Input, ParameterType.Bit, 1, supportRep.AllowMobileAccess);

				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

				das.Execute(CommandType.StoredProcedure, "SAVE_REP");

				int repID = 0;
				das.GetParameterValue("@return", out repID);

				das.ClearParameters();

				switch(repID)
				{
					case((int)DataProxyError.LastcSupportAdmin):
						throw new ConfigConstraintException("The record cannot be saved because the support representative is the last c.Support administrator. \\nDesignate another support representative as a c.Support administrator before selecting No in the c.Support Administrator field for this support representative.");

					case((int)DataProxyError.DuplicateEntry):
						throw new DuplicateEntryException(String.Format(DUPLICATE_LOGIN_MSG, supportRep.LoginName));
					
					default:
						break;
				}

				supportRep.SetIdentifier(repID);

				Fenvolia.cSupport.Entities.SupportRepresentative groupRep = new Fenvolia.cSupport.Entities.SupportRepresentative(repID);
				groupRep.Groups = supportRep.Groups;

				GroupService.SaveGroupsForMember(groupRep);

				das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Identifier);
				das.AddParameter("@roles", ParameterDirection.Input, ParameterType.Image, 0, supportRep.Roles.SerializeRoles());
				das.Execute(CommandType.StoredProcedure, "SAVE_REP_ROLES");
				das.ClearParameters();

				das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Identifier);
				das.Execute(CommandType.StoredProcedure, "DELETE_REP_SKILLS");
				das.ClearParameters();

				if(supportRep.Skills.Rows.Count > 0)
				{
					for(int i=0; i < supportRep.Skills.Rows.Count; ++i)
					{
						das.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Identifier);
						das.AddParameter("@id_category", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Skills.Rows[i][0]);
						das.AddParameter("@skill_level", ParameterDirection.Input, ParameterType.Int, 4, supportRep.Skills.Rows[i][1]);

						das.Execute(CommandType.StoredProcedure, "SAVE_REP_SKILLS");
						das.ClearParameters();
					}
				}

				TransactionManager.ActiveTransaction.Commit();

				CurrentRepProxyService.ResetSupportRepresentative(supportRep.Identifier);

				if (createdRegularSupportRep)
				{
					PortalComponentService.CreateDefaultComponents(new Fenvolia.cSupport.Entities.SupportRepresentative(repID));
				}

				return supportRep.Identifier;
			}
			catch(Exception e)
			{
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}
			finally
			{
				if(das != null)
				{
					das.ClearParameters();
				}
			}
		}

		/// <summary>
		/// Deletes the support rep from the possible DOB locations
		/// </summary>
		/// <param name="id">The primary key to lookup the record for in each table for deletion.</param>
		public int Delete(int id)
		{
			int return_val;

			try
			{
				TransactionManager.BeginTransaction();

				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
				das.Execute(CommandType.StoredProcedure, "DELETE_REP");
				das.GetParameterValue("@return", out return_val);
				das.ClearParameters();

				if (return_val < 0)
				{
					DataProxyError errorCode = (DataProxyError)return_val;

					switch (errorCode)
					{
						case (DataProxyError.IncidentConstraintViolated):
							throw new IncidentConstraintException("This entry could not be deleted because it is used by an incident ticket.");

						case (DataProxyError.IncidentHistoryConstraintViolated):
							throw new IncidentConstraintException("This entry could not be deleted because it is used by an incident ticket history entry.");

						case (DataProxyError.IncidentTemplateConstraintViolated):
							throw new CustomerConstraintException("This entry could not be deleted because it is used by an incident template.");

						case (DataProxyError.CustomerDuplicateLoginException):
						case (DataProxyError.CustomerDuplicateSecondaryLoginException):
						case (DataProxyError.RepSkillsConstraintViolated):
							break;

						case (DataProxyError.ConfigConstraintViolated):
							throw new ConfigConstraintException("This entry could not be deleted because it is used by incident configuration.");

						case (DataProxyError.ConfigEUDConstraintViolated):
							throw new ConfigEUDConstraintException("This entry could not be deleted because it is used by end user configuration.");

						case (DataProxyError.RepConstraintViolated):
							throw new RepConstraintException("This entry could not be deleted because it is used by a support representative.");

						case (DataProxyError.LastcSupportAdmin):
							throw new ConfigConstraintException(GetRepFullName(id) + " could not be deleted because the support representative is the last c.Support administrator. \\nDesignate another support representative as an administrator before deleting this support representative.");

						case (DataProxyError.KnowledgeConstraintViolated):
							throw new KnowledgeConstraintException("This entry could not be deleted because it is used by a knowledge entry.");

						case (DataProxyError.DiagnosisRPTConstraintViolated):
							throw new KnowledgeConstraintException("This entry could not be deleted because it is used by a diagnosis report entry.");

						case (DataProxyError.ApprovalCycleConstraintViolated):
							throw new ConfigConstraintException(GetRepFullName(id) + " could not be deleted because the support representative is an approver of an approval cycle.");

					}
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch(Exception e)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}
			finally
			{
				if(das != null)
				{
					das.ClearParameters();
				}
			}
			return return_val;
		}

		/// <summary>
		/// Returns a hashed password string.  If the password is null or empty, it returns the same value.
		/// </summary>
		/// <param name="password"></param>
		/// <returns></returns>
		private string HashPassword(string password)
		{
			if (password == string.Empty || password == null || password.Trim().Length == 0)
			{
				return "";
			}

			return FormsAuthentication.HashPasswordForStoringInConfigFile(password.Trim(), "md5");
		}

		/// <summary>
		/// VALIDATES
        /// Sets the password for the specified rep.  If the password is null or empty string, the password is changed 
		/// to the empty string.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="password"></param>
		public bool UpdatePassword(int id, string password)
		{
			int resultValue = 0;

			password = HashPassword(password);

			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			das.AddParameter("@password", ParameterDirection.Input, ParameterType.VarChar, 50, password);
			das.AddParameter("@result", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "UPDATE_REP_PASSWORD");
			das.GetParameterValue("@result", out resultValue);
			das.ClearParameters();

			if (HttpContext.Current != null)
			{
				CurrentRepProxyService.ResetSupportRepresentative(id);
			}

			if (resultValue != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets all category skills
		/// </summary>
		/// <returns></returns>
		public DataSet GetCategorySkills()
		{
			string strSQL = "SELECT * FROM dbo.fn_GetCategorySkills()";

			return ExecuteQuery(strSQL);
		}
		/// <summary>
		/// updates whether a rep is available or not
		/// </summary>
		/// <param name="repID">Rep to set field for</param>
		/// <param name="isAvailable">field value to set</param>
		public void SetRepAvailability(int repID, bool isAvailable)
		{
			try
			{
				TransactionManager.BeginTransaction();

				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, repID);
				das.AddParameter("@isAvailable", ParameterDirection.Input, ParameterType.Bit, 1, isAvailable);

				das.Execute(CommandType.StoredProcedure, "SET_REP_AVAILABILITY");

				TransactionManager.ActiveTransaction.Commit();
			}
			catch(Exception e)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}
			finally
			{
				if(das != null)
				{
					das.ClearParameters();
				}
			}
		}

		/// <summary>
		/// Updates a rep's field with the specified value.  This is used by the user management grid in cookbook.
		/// </summary>
		/// <param name="repID"></param>
		/// <param name="fieldName"></param>
		/// <param name="fieldValue"></param>
		/// <param name="isString"></param>
		public void SetRepField(int repID, string fieldName, object fieldValue, bool isString)
		{
			StringBuilder sql = new StringBuilder();
			string strField;

			if (isString)
			{
				strField = "@fieldValue";
				das.AddParameter("@fieldValue", ParameterDirection.Input, ParameterType.NVarChar, 4000, fieldValue.ToString());
			}
			else
			{
				strField = "@fieldValue";
				das.AddParameter("@fieldValue", ParameterDirection.Input, ParameterType.Object, fieldValue);
			}

			sql.AppendFormat("UPDATE {0} SET [{1}] = {2} WHERE ID = {3}", RepDataDefinitions.TABLE, fieldName.Replace("]", "]]"), strField, repID.ToString());

			try
			{
				das.Execute(CommandType.Text, sql.ToString());
			}
			catch (Exception)
			{
			
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Get's the rep's DefaultGroup id
		/// </summary>
		/// <param name="repID"></param>
		/// <returns></returns>
		public int GetDefaultGroupForRep(int repID)
		{
			string sql = "SELECT ID_DEFAULT_GROUP FROM REPS WHERE ID = " + repID;

			DataSet ds = ExecuteQuery(sql);

			if (ds.Tables[0].Rows.Count > 0)
			{
				return (int) ds.Tables[0].Rows[0][0];
			}

			return 0;
		}

		/// <summary>
		/// Updates the default group for a rep
		/// </summary>
		/// <param name="repID"></param>
		/// <param name="newDefaultGroupId"></param>
		/// <param name="copyPermissions"></param>
		public void SetDefaultGroupForRep(int repID, int newDefaultGroupId, bool copyPermissions)
		{
			SupportRepresentativeService.SetDefaultGroup(new Fenvolia.cSupport.Entities.SupportRepresentative(repID), new Fenvolia.cSupport.Entities.Group(newDefaultGroupId), copyPermissions);
		}

		/// <summary>
		/// Gets the rep's preferences for their login time zone, the layout mode of their "view page", and whether
		/// they are using the advanced interface for cookbook
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public SupportRepresentativePreferences GetPreferencesForRep(int identifier)
		{
			string sql = "SELECT HOME_VIEW, "
				+ "LOGIN, "
				+ "TIME_ZONE_KEY, "
				+ "VIEW_PAGE_SIZE,"
				+ "SIGNATURE_BLOCK, "
                + "ID_DEFAULT_DASHBOARD, "
				+ "TOOLBAR_MODE, "
				+ "ENABLE_TAB, "
                + "SHOW_CONFIG_TAB, "
                + "USE_SILVERLIGHT_CHARTS, "
                + "SHOW_REPORTS_TAB, "
                + "DESKTOP_CREATE_TOOLBAR_SETTINGS, "
                + "DESKTOP_CREATE_TOOLBAR_LOCATION "
				+ "FROM REPS WHERE ID=@id";

			IDataReader repPreferencesReader = null;
			SupportRepresentativePreferences repPreferences = null; 
			
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);

				das.Execute(CommandType.Text, sql, out repPreferencesReader);
				
				if( repPreferencesReader != null && repPreferencesReader.Read() )
				{
					repPreferences = new SupportRepresentativePreferences();
					
					if(!repPreferencesReader.IsDBNull(0)) 
						repPreferences.HomeView = repPreferencesReader.GetString(0);
					
					if(!repPreferencesReader.IsDBNull(1))
						repPreferences.LoginName = repPreferencesReader.GetString(1);
					
					if(repPreferencesReader.IsDBNull(2))
						repPreferences.TimeZone = WorldTimeZone.LocalTimeZone;
					else
						repPreferences.TimeZone = SysConfig.Global.TimeZoneCollection[repPreferencesReader.GetString(2)];
					
					if(repPreferencesReader.IsDBNull(3))
						repPreferences.EntriesPerViewPage = 25;
					else
						repPreferences.EntriesPerViewPage = repPreferencesReader.GetInt16(3);
				
					if(repPreferencesReader.IsDBNull(4))
						repPreferences.SignatureBlock = "";
					else
						repPreferences.SignatureBlock = repPreferencesReader.GetString(4);

                    if (repPreferencesReader.IsDBNull(5))
                        repPreferences.DefaultDashboard = new NewDashboard();
                    else
                        repPreferences.DefaultDashboard = new NewDashboard(repPreferencesReader.GetInt32(5));

					if (repPreferencesReader.IsDBNull(6))
					{
						repPreferences.EnabledToolbarMode = ToolbarMode.Popup;
					}
					else
					{
						switch (repPreferencesReader.GetInt32(6))
						{
							case 1:
								repPreferences.EnabledToolbarMode = ToolbarMode.Popup;
								break;
							case 2:
								repPreferences.EnabledToolbarMode = ToolbarMode.Always;
								break;
							case 3:
								repPreferences.EnabledToolbarMode = ToolbarMode.Never;
								break;
							default:
								repPreferences.EnabledToolbarMode = ToolbarMode.Popup;
								break;
						}
					}

					if (repPreferencesReader.IsDBNull(7))
						repPreferences.EnableTab = true;
					else
						repPreferences.EnableTab = repPreferencesReader.GetBoolean(7);

                    if (repPreferencesReader.IsDBNull(8))
                        repPreferences.ShowConfigTab = false;
                    else
                        repPreferences.ShowConfigTab = repPreferencesReader.GetBoolean(8);

                    if (repPreferencesReader.IsDBNull(9))
                        repPreferences.UseSilverlightCharts = false;
                    else
                        repPreferences.UseSilverlightCharts = repPreferencesReader.GetBoolean(9);

                    if (repPreferencesReader.IsDBNull(10))
                        repPreferences.ShowReportsTab = false;
                    else
                        repPreferences.ShowReportsTab = repPreferencesReader.GetBoolean(10);

                    if (repPreferencesReader.IsDBNull(11))
                        repPreferences.DesktopCreateToolbarSettings = string.Empty;
                    else
                        repPreferences.DesktopCreateToolbarSettings = repPreferencesReader.GetString(11);

                    if (repPreferencesReader.IsDBNull(12))
                    {
                        repPreferences.DesktopCreateToolbarLocation = DesktopCreateToolbarLocations.Above;
                    }
                    else
                    {
                        switch (repPreferencesReader.GetInt32(12))
                        {
                            case 0:
                                repPreferences.DesktopCreateToolbarLocation = DesktopCreateToolbarLocations.Left;
                                break;
                            case 1:
                                repPreferences.DesktopCreateToolbarLocation = DesktopCreateToolbarLocations.Above;
                                break;
                            case 2:
                                repPreferences.DesktopCreateToolbarLocation = DesktopCreateToolbarLocations.Right;
                                break;
                            default:
                                repPreferences.DesktopCreateToolbarLocation = DesktopCreateToolbarLocations.Above;
                                break;
                        }
                    }
                }
			}
			finally
			{
				if (repPreferencesReader != null)
				{
					repPreferencesReader.Close();
				}

				if (das != null)
				{
					das.ClearParameters();
				}
			}

			return repPreferences;
		}

		/// <summary>
		/// Writes the changes in a SupportRepresentativePreferences to the database
		/// </summary>
		/// <param name="preferences"></param>
		public int SavePreferencesForRep(int repIdentifier, SupportRepresentativePreferences preferences)
		{
			int resultValue = 0;

			if (preferences == null)
			{
				return -1; // No changes have been made, and we don't need to indicate an integer error for this case
			}

			das.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int, 4, repIdentifier);
			das.AddParameter("@homeView", ParameterDirection.Input, ParameterType.NVarChar, 50, preferences.HomeView);
			das.AddParameter("@signatureBlock", ParameterDirection.Input, ParameterType.NVarChar, 1000, preferences.SignatureBlock.Trim());
			das.AddParameter("@login", ParameterDirection.Input, ParameterType.NVarChar, 50, preferences.LoginName);
			das.AddParameter("@viewPageSize", ParameterDirection.Input, ParameterType.Int, 4, preferences.EntriesPerViewPage);

			if (preferences.Password != null && preferences.Password.Length > 0)
			{
				das.AddParameter("@password", ParameterDirection.Input, ParameterType.NVarChar, 50, preferences.Password);
			}

			das.AddParameter("@timeZone", ParameterDirection.Input, ParameterType.NVarChar, 300, preferences.TimeZone.KeyName);
			das.AddParameter("@defaultDashboard", ParameterDirection.Input, ParameterType.Int, 4, preferences.DefaultDashboard.Identifier);
			das.AddParameter("@enabledToolbarMode", ParameterDirection.Input, ParameterType.Int, 4, (int)preferences.EnabledToolbarMode);
			das.AddParameter("@enableTab", ParameterDirection.Input, ParameterType.Bit, 1, preferences.EnableTab);
			das.AddParameter("@showConfigTab", ParameterDirection.Input, ParameterType.Bit, 1, preferences.ShowConfigTab);
			das.AddParameter("@useSilverlightCharts", ParameterDirection.Input, ParameterType.Bit, 1, preferences.UseSilverlightCharts);
			das.AddParameter("@showReportsTab", ParameterDirection.Input, ParameterType.Bit, 1, preferences.ShowReportsTab);
            das.AddParameter("@desktopCreateToolbarSettings", ParameterDirection.Input, ParameterType.NVarChar, 255, preferences.DesktopCreateToolbarSettings);
            das.AddParameter("@desktopCreateToolbarLocation", ParameterDirection.Input, ParameterType.Int, 4, (int)preferences.DesktopCreateToolbarLocation);

			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "SAVE_REP_PREFERENCES");

			das.GetParameterValue("@return", out resultValue);

			das.ClearParameters();

			return resultValue;
		}
		#endregion

		#region Methods

		/// <summary>
		/// A private helper method to process the given SQL and return a resulting DataSet.
		/// We don't really need this method, but it's nice for readability.
		/// </summary>
		/// <param name="strSQL"></param>
		/// <returns>Resulting DataSet instance.</returns>
		private DataSet ExecuteQuery(string strSQL)
		{
			DataSet ds = null;
			
			das.Execute(CommandType.Text, strSQL, RepDataDefinitions.TABLE, out ds);
			
			return ds;
		}
		#endregion
	}
}
