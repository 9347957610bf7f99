/*
 * Keeps a user's authorization roles as one ordered list of boxed enum values of three kinds:
 * modules, access levels within a module, and permissions within an access level. The list can be
 * written to bytes with BinaryFormatter and read back through a binder that accepts only ArrayList
 * and the three role enums. Its module entries can also be written as a separator-joined string of
 * integers. The class enumerates itself: GetEnumerator resets a shared index and returns the
 * instance, and Current builds an AuthorizationRoleInfo for each entry by layering permission over
 * access level over module. DefaultRoles builds a new instance with a fixed starter set.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace mivaTix.Framework.Web
{
	/// <summary>
	/// Serves as both the collection and its own enumerator, so the list and the enumeration index
	/// live in one object. Every foreach over an instance shares _enumIndex with every other
	/// foreach over the same instance, and each GetEnumerator call restarts it. Two nested loops
	/// over one instance therefore step through a single index.
	/// </summary>
	public class AuthorizationRoles : IEnumerator, IEnumerable
	{
		/// <summary>
		/// Mixed list of boxed ModuleRoleTypes, AccessRoleTypes and PermissionRoleTypes values in
		/// insertion order. Order matters because enumeration and GetRolesString both walk it front
		/// to back. Duplicates are kept, since the Add overloads do not check Contains first. A
		/// successful DeserializeRoles replaces the whole list rather than merging into it.
		/// </summary>
		private ArrayList roles;

        /// <summary>
        /// Counts every stored entry of all three kinds, duplicates included, not just modules. It
        /// is the same count that Current and MoveNext check against.
        /// </summary>
        public int Count
        {
            get { return roles.Count; }
        }
        
        /// <summary>
        /// Position of the enumerator in roles. A value of -1 means before the first entry, and
        /// valid positions run from 0 to Count - 1. MoveNext sets it back to -1 on reaching the
        /// end, so the next pass begins again from the first entry.
        /// </summary>
        int _enumIndex = -1;

		/// <summary>
		/// Starts with an empty list, so Count is 0, GetRolesString returns an empty string, and
		/// the first MoveNext returns false.
		/// </summary>
		public AuthorizationRoles()
		{
			roles = new ArrayList();
		}

		/// <summary>
		/// Keeps the caller's list reference itself, so later changes made through either reference
		/// are seen by both. Entries other than the three role enums are kept as they are; Current
		/// yields null for them and GetRolesString skips them.
		/// </summary>
		public AuthorizationRoles(ArrayList roles)
		{
			this.roles = roles;
		}

        /// <summary>
        /// Builds a text form of the module entries only. Each is written as its integer enum value
        /// followed by the separator, and the last separator is trimmed off. For example, if the
        /// list holds two module values 2 and 5 with access and permission entries between them,
        /// and the separator is ',', the builder reaches "2,5," and the result is "2,5". With no
        /// module entries the result is an empty string.
        /// </summary>
        public string GetRolesString(char separator)
        {
            StringBuilder sb = new StringBuilder();

            // Any exception raised while walking the list is swallowed, so the caller gets
            // whatever text was built before it instead of an error.
            try
            {
                foreach (object o in roles)
                {
                    //only save module roles
                    if (o is ModuleRoleTypes)
                    {
                        // The cast unboxes the stored value straight to int, so the output holds
                        // numeric values, not enum names.
                        sb.Append(((int)o).ToString());

                        sb.Append(separator);
                    }
                }
            }
            catch
            {
            }
            
            // TrimEnd drops the separator appended after the last number; an empty builder stays
            // an empty string.
            return sb.ToString().TrimEnd(separator);
        }
		
		/// <summary>
		/// Appends the module entry even when it is already present. A value added twice is then
		/// counted, enumerated and written by GetRolesString once per copy.
		/// </summary>
		public void Add(ModuleRoleTypes role)
		{
			roles.Add(role);
		}

		public void Add(AccessRoleTypes role)
		{
			roles.Add(role);
		}

		public void Add(PermissionRoleTypes role)
		{
			roles.Add(role);
		}

		/// <summary>
		/// Boxed enum equality compares both enum type and value. A module role therefore never
		/// matches an access or permission role that shares its numeric value, and each overload
		/// finds only its own kind.
		/// </summary>
		public bool Contains(ModuleRoleTypes role)
		{
			return roles.Contains(role);
		}

		public bool Contains(AccessRoleTypes role)
		{
			return roles.Contains(role);
		}

		public bool Contains(PermissionRoleTypes role)
		{
			return roles.Contains(role);
		}

		/// <summary>
		/// Replaces the whole list with one read back from bytes produced by SerializeRoles. On any
		/// failure inside the try, the exception is dropped and the previous list is kept
		/// unchanged. Such failures include a type rejected by RolesBinder and data that is not an
		/// ArrayList. A null array is not covered, since the stream is created before the try.
		/// </summary>
		public void DeserializeRoles(byte[] roles)
		{
			// Wraps the whole input array, from offset 0 for its full length, so the formatter
			// reads it from the start.
			Stream s = new MemoryStream(roles, 0, roles.GetLength(0));
			BinaryFormatter b = new BinaryFormatter();

            try
            {
                // Uses the simple assembly style, as SerializeRoles does. Once the binder below is
                // set, the binder decides which type each name resolves to.
                b.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                // Must be set before Deserialize runs. It decides the concrete type for every type
                // name in the stream and throws for anything outside its fixed list, which ends
                // the read.
                b.Binder = new RolesBinder();
                // Assigned only when deserialization and the cast both succeed, so a failed read
                // never leaves roles half-filled or null.
                this.roles = (ArrayList)b.Deserialize(s);
            }
            catch
            {
            }
		}

		/// <summary>
		/// Writes the whole roles list, in order and with duplicates, as BinaryFormatter bytes that
		/// DeserializeRoles can read back. If serialization throws, the error is swallowed and the
		/// bytes written so far are returned, which may be an empty array.
		/// </summary>
		public byte[] SerializeRoles()
		{
			MemoryStream s = new MemoryStream();
			BinaryFormatter b = new BinaryFormatter();

            try
            {
                // Matches the style DeserializeRoles uses. On the reading side RolesBinder ignores
                // the assembly name and matches on the type name alone.
                b.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                b.Serialize(s, roles);
            }
            catch
            {
            }

			// ToArray copies out only the bytes written, regardless of the stream's internal
			// buffer size.
			return s.ToArray();
		}

		/// <summary>
		/// Restricts DeserializeRoles to a fixed set of types. The formatter asks it about each
		/// type named in the stream, and it answers with the matching allowed Type or throws.
		/// DeserializeRoles catches and drops the thrown SerializationException.
		/// </summary>
		private sealed class RolesBinder : SerializationBinder
		{
			/// <summary>
			/// The assembly name is not consulted. A match depends only on the full type name, so a
			/// name is accepted whatever assembly the stream says it came from.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				// ArrayList is listed because the serialized root object is the roles list itself,
				// and the three enums cover every entry the Add overloads can put in it. Any other
				// kind of value stored in roles would make every stream containing it fail to load
				// here.
				Type[] allowed = new Type[] { typeof(ArrayList), typeof(ModuleRoleTypes), typeof(AccessRoleTypes), typeof(PermissionRoleTypes) };

				foreach (Type t in allowed)
				{
					if (t.FullName == typeName)
					{
						return t;
					}
				}

				// Reached for any type name not in the list above. Because DeserializeRoles
				// catches all exceptions, callers see this only as an unchanged roles list.
				throw new SerializationException("Unexpected type in serialized roles: " + typeName);
			}
		}

		/// <summary>
		/// Builds a new instance on every get, so callers may change the result without affecting
		/// later reads. Entries are added module by module: the module value, then its access
		/// levels, then the permissions under them. Enumeration and GetRolesString report entries
		/// in this order. Several permissions known to GetPermissionRoleInfo are not in this set,
		/// such as Incident_Delete, Asset_Delete and the shared workspace permissions.
		/// </summary>
		public static AuthorizationRoles DefaultRoles
		{
			get
			{ 
				// Uses the empty constructor, so the list starts empty and grows only through the
				// Add overloads below.
				AuthorizationRoles roles = new AuthorizationRoles();

				//------------
				// Incidents
				// -----------
				roles.Add(ModuleRoleTypes.Incidents);

				// Incidents get all three access levels. Each permission added below maps under
				// one of them in GetPermissionRoleInfo; for example, the view permissions map
				// under Incident_Reader and the edit permissions under Incident_Editor.
				roles.Add(AccessRoleTypes.Incident_Reader);
				roles.Add(AccessRoleTypes.Incident_Author);
				roles.Add(AccessRoleTypes.Incident_Editor);

				// The view scopes run from the user's own assigned items up to View_All. All five
				// are granted, so the widest scope is included alongside the narrower ones.
				roles.Add(PermissionRoleTypes.Incident_View_My_Assigned);
				roles.Add(PermissionRoleTypes.Incident_View_My_Authored);
				roles.Add(PermissionRoleTypes.Incident_View_My_Groups);
				roles.Add(PermissionRoleTypes.Incident_View_My_Location);
				roles.Add(PermissionRoleTypes.Incident_View_All);

				// Create, workflow and work history permissions fall under Incident_Author in
				// GetPermissionRoleInfo; the rest of this block falls under Incident_Editor.
				roles.Add(PermissionRoleTypes.Incident_Create_New);
				roles.Add(PermissionRoleTypes.Incident_Use_Workflows);
				roles.Add(PermissionRoleTypes.Incident_Add_Work_History);

				roles.Add(PermissionRoleTypes.Incident_Edit_My_Assigned);
				roles.Add(PermissionRoleTypes.Incident_Edit_My_Authored);
				roles.Add(PermissionRoleTypes.Incident_Edit_My_Groups);
				roles.Add(PermissionRoleTypes.Incident_Edit_My_Location);
				roles.Add(PermissionRoleTypes.Incident_Edit_All);

				// Customer, priority, status, routing, recurrence, approver, impact and urgency
				// changes all map under Incident_Editor. Incident_Route_By_Group_Only also maps
				// there but is not granted.
				roles.Add(PermissionRoleTypes.Incident_Change_Customer);

				roles.Add(PermissionRoleTypes.Incident_Add_Additional_Customer);
				roles.Add(PermissionRoleTypes.Incident_Remove_Additional_Customer);

				roles.Add(PermissionRoleTypes.Incident_Change_Priority);
				roles.Add(PermissionRoleTypes.Incident_Change_Status);

				roles.Add(PermissionRoleTypes.Incident_Route);
				roles.Add(PermissionRoleTypes.Incident_Schedule_Recurring);

				roles.Add(PermissionRoleTypes.Incident_Change_Approvers);

				roles.Add(PermissionRoleTypes.Incident_Change_Impact);
				roles.Add(PermissionRoleTypes.Incident_Change_Urgency);

				// -------------
				//  Customers
				// -------------
				roles.Add(ModuleRoleTypes.Customers);

				// Customer permissions: View maps under Reader, the three create variants under
				// Author, and Edit plus both EUD changes under Editor. Customer_Delete is left
				// out.
				roles.Add(AccessRoleTypes.Customer_Reader);
				roles.Add(AccessRoleTypes.Customer_Author);
				roles.Add(AccessRoleTypes.Customer_Editor);

				roles.Add(PermissionRoleTypes.Customer_View);

				roles.Add(PermissionRoleTypes.Customer_Create_New);
				roles.Add(PermissionRoleTypes.Customer_Create_New_From_Change);
				roles.Add(PermissionRoleTypes.Customer_Create_New_From_Incident);

				roles.Add(PermissionRoleTypes.Customer_Edit);
				roles.Add(PermissionRoleTypes.Customer_Change_EUD_Password);
				roles.Add(PermissionRoleTypes.Customer_Change_EUD_Access);

				// ---------
				// Assets
				// ---------
				roles.Add(ModuleRoleTypes.Assets);

				// Assets get View, Create_New, Scan and Edit. The scan view, scan delete, multiple
				// asset wizard, used count and delete permissions are not granted.
				roles.Add(AccessRoleTypes.Asset_Reader);
				roles.Add(AccessRoleTypes.Asset_Author);
				roles.Add(AccessRoleTypes.Asset_Editor);

				roles.Add(PermissionRoleTypes.Asset_View);

				roles.Add(PermissionRoleTypes.Asset_Create_New);
				roles.Add(PermissionRoleTypes.Asset_Scan);

				roles.Add(PermissionRoleTypes.Asset_Edit);

				// ----------
				// Reports
				// ----------
				roles.Add(ModuleRoleTypes.Reports);

				// Reports, Archive and Survey each get a single access level and no permissions.
				// GetAccessRoleInfo marks these viewer roles as fully defined because nothing
				// finer maps under them.
				roles.Add(AccessRoleTypes.Report_Viewer);

				// -----------
				// Archive
				// -----------
				roles.Add(ModuleRoleTypes.Archive);

				roles.Add(AccessRoleTypes.Archive_Viewer);

				// -----------
				// Survey
				// -----------
				roles.Add(ModuleRoleTypes.Survey);

				roles.Add(AccessRoleTypes.Survey_Viewer);

				// ----------
				// Problems
				// ----------

				roles.Add(ModuleRoleTypes.Problems);
				
				// Problems follow the Incidents pattern but without workflow, recurrence, customer
				// or approver permissions. Problem_Delete, Problem_Publish and
				// Problem_Route_By_Group_Only are not granted.
				roles.Add(AccessRoleTypes.Problem_Reader);
				roles.Add(AccessRoleTypes.Problem_Author);
				roles.Add(AccessRoleTypes.Problem_Editor);

				roles.Add(PermissionRoleTypes.Problem_View_My_Assigned);
				roles.Add(PermissionRoleTypes.Problem_View_My_Authored);
				roles.Add(PermissionRoleTypes.Problem_View_My_Groups);
				roles.Add(PermissionRoleTypes.Problem_View_My_Location);
				roles.Add(PermissionRoleTypes.Problem_View_All);

				roles.Add(PermissionRoleTypes.Problem_Create_New);
				roles.Add(PermissionRoleTypes.Problem_Add_Work_History);

				roles.Add(PermissionRoleTypes.Problem_Edit_My_Assigned);
				roles.Add(PermissionRoleTypes.Problem_Edit_My_Authored);
				roles.Add(PermissionRoleTypes.Problem_Edit_My_Groups);
				roles.Add(PermissionRoleTypes.Problem_Edit_My_Location);
				roles.Add(PermissionRoleTypes.Problem_Edit_All);

				roles.Add(PermissionRoleTypes.Problem_Change_Priority);
				roles.Add(PermissionRoleTypes.Problem_Change_Status);
				roles.Add(PermissionRoleTypes.Problem_Change_Impact);
				roles.Add(PermissionRoleTypes.Problem_Change_Urgency);
				roles.Add(PermissionRoleTypes.Problem_Route);

				// -----------
				// Change Management
				// -----------

				roles.Add(ModuleRoleTypes.Changes);

                // Changes mirror Incidents, including workflows, recurring scheduling and
                // approvers, but have no customer permissions. Change_Delete and
                // Change_Route_By_Group_Only are not granted.
                roles.Add(AccessRoleTypes.Change_Reader);
                roles.Add(AccessRoleTypes.Change_Author);
                roles.Add(AccessRoleTypes.Change_Editor);

                roles.Add(PermissionRoleTypes.Change_View_My_Assigned);
                roles.Add(PermissionRoleTypes.Change_View_My_Authored);
                roles.Add(PermissionRoleTypes.Change_View_My_Groups);
                roles.Add(PermissionRoleTypes.Change_View_My_Location);
                roles.Add(PermissionRoleTypes.Change_View_All);

                roles.Add(PermissionRoleTypes.Change_Create_New);
                roles.Add(PermissionRoleTypes.Change_Use_Workflows);
                roles.Add(PermissionRoleTypes.Change_Add_Work_History);

                roles.Add(PermissionRoleTypes.Change_Edit_My_Assigned);
                roles.Add(PermissionRoleTypes.Change_Edit_My_Authored);
                roles.Add(PermissionRoleTypes.Change_Edit_My_Groups);
                roles.Add(PermissionRoleTypes.Change_Edit_My_Location);
                roles.Add(PermissionRoleTypes.Change_Edit_All);

                roles.Add(PermissionRoleTypes.Change_Change_Priority);
                roles.Add(PermissionRoleTypes.Change_Change_Status);
                roles.Add(PermissionRoleTypes.Change_Change_Impact);
                roles.Add(PermissionRoleTypes.Change_Change_Urgency);
                roles.Add(PermissionRoleTypes.Change_Route);
                roles.Add(PermissionRoleTypes.Change_Schedule_Recurring);

                roles.Add(PermissionRoleTypes.Change_Change_Approvers);

				// --------------
				// Purchasing
				// --------------

				roles.Add(ModuleRoleTypes.Purchasing);

				// Purchasing grants all view, author and edit permissions plus Change_Approvers.
				// The three delete permissions and Purchasing_Edit_Order_Line_Items are not
				// granted.
				roles.Add(AccessRoleTypes.Purchasing_Reader);
				roles.Add(AccessRoleTypes.Purchasing_Author);
				roles.Add(AccessRoleTypes.Purchasing_Editor);

				roles.Add(PermissionRoleTypes.Purchasing_View_Orders);
				roles.Add(PermissionRoleTypes.Purchasing_View_Requests);
				roles.Add(PermissionRoleTypes.Purchasing_View_Products);

				roles.Add(PermissionRoleTypes.Purchasing_Author_Products);
				roles.Add(PermissionRoleTypes.Purchasing_Author_Requests);
				roles.Add(PermissionRoleTypes.Purchasing_Author_Use_Templates);

				roles.Add(PermissionRoleTypes.Purchasing_Edit_Orders);
				roles.Add(PermissionRoleTypes.Purchasing_Edit_Products);
				roles.Add(PermissionRoleTypes.Purchasing_Edit_Request_Status);
				roles.Add(PermissionRoleTypes.Purchasing_Edit_Requests);

                roles.Add(PermissionRoleTypes.Purchasing_Change_Approvers);

				// -----------------
				// Service Contracts
				// -----------------
				roles.Add(ModuleRoleTypes.ServiceContracts);

				// Service contracts get only Reader and Author access, with View_Active rather
				// than View_All, plus Create_New. No editor-level permission is granted.
				roles.Add(AccessRoleTypes.ServiceContract_Reader);
				roles.Add(AccessRoleTypes.ServiceContract_Author);

				roles.Add(PermissionRoleTypes.Service_Contract_View_Active);

				roles.Add(PermissionRoleTypes.Service_Contract_Author_Create_New);

				//
				// ** HEADLINES **
				//

				roles.Add(ModuleRoleTypes.Headlines);

				// Headlines and FAQs are read-only in this set: each has a reader access level and
				// its view permission, with no author or editor roles.
				roles.Add(AccessRoleTypes.Headline_Reader);

				roles.Add(PermissionRoleTypes.Headline_View);

				//
				// ** FAQS **
				//
				roles.Add(ModuleRoleTypes.FAQs);

				roles.Add(AccessRoleTypes.FAQ_Reader);

				roles.Add(PermissionRoleTypes.FAQ_View);

				//
				// ** Workspaces **
				//
				roles.Add(ModuleRoleTypes.Tabs);
				// Workspaces add four modules at once, each with Author and Editor access but no
				// reader level.
				roles.Add(ModuleRoleTypes.Views);
				roles.Add(ModuleRoleTypes.Charts);
				roles.Add(ModuleRoleTypes.Alerts);

				// Each workspace module gets both of its access levels, so the create permissions
				// below have their Author parents and the delete permissions their Editor parents
				// present in the list.
				roles.Add(AccessRoleTypes.Tab_Author);
				roles.Add(AccessRoleTypes.Tab_Editor);

				roles.Add(AccessRoleTypes.View_Author);
				roles.Add(AccessRoleTypes.View_Editor);

				roles.Add(AccessRoleTypes.Chart_Author);
				roles.Add(AccessRoleTypes.Chart_Editor);

				roles.Add(AccessRoleTypes.Alert_Author);
				roles.Add(AccessRoleTypes.Alert_Editor);

				// Only the private create and private delete permissions are granted. The shared
				// create, shared edit and custom view permissions are not.
				roles.Add(PermissionRoleTypes.Tab_Create_Private);
				roles.Add(PermissionRoleTypes.View_Create_Private);
				roles.Add(PermissionRoleTypes.Chart_Create_Private);
				roles.Add(PermissionRoleTypes.Alert_Create_Private);

				roles.Add(PermissionRoleTypes.Tab_Delete_Private);
				roles.Add(PermissionRoleTypes.View_Delete_Private);
				roles.Add(PermissionRoleTypes.Chart_Delete_Private);
				roles.Add(PermissionRoleTypes.Alert_Delete_Private);

                // --------------
                // Configuration Items
                // --------------

                roles.Add(ModuleRoleTypes.ConfigurationItems);

                // Configuration items list Author before Reader, unlike the other modules, and
                // that order carries through to enumeration. Create, Edit and View are granted;
                // Delete is not.
                roles.Add(AccessRoleTypes.ConfigurationItem_Author);
                roles.Add(AccessRoleTypes.ConfigurationItem_Editor);
                roles.Add(AccessRoleTypes.ConfigurationItem_Reader);

                roles.Add(PermissionRoleTypes.ConfigurationItem_Create);
                roles.Add(PermissionRoleTypes.ConfigurationItem_Edit);
                roles.Add(PermissionRoleTypes.ConfigurationItem_View);

				// The returned instance still has its enumeration index at -1 from the field
				// initializer, so it is ready for iteration.
				return roles;
			}
		}
		#region IEnumerator Members

		/// <summary>
		/// Puts the shared index before the first entry. GetEnumerator calls this, so every new
		/// foreach over the instance starts from the first entry even if an earlier loop stopped
		/// midway.
		/// </summary>
		public void Reset()
		{
            _enumIndex = -1;
		}

		/// <summary>
		/// Builds a new AuthorizationRoleInfo for the entry at the current index on every read, so
		/// two reads give separate objects with the same content. The stored kind picks the
		/// builder, and each builder fills its own layer and the layers above it.
		/// </summary>
		public object Current
		{
			get 
			{
                // Throws before the first MoveNext, after MoveNext has returned false, and after
                // Reset, since each of these leaves the index at -1.
                if (_enumIndex < 0 || _enumIndex >= roles.Count)
                {
                    throw new System.InvalidOperationException();
                }
                object o = roles[_enumIndex];
                
                // A boxed enum matches only its own enum type, so at most one of these branches
                // applies to an entry.
                if (o is ModuleRoleTypes)
                {
                    return GetModuleRoleInfo((ModuleRoleTypes)o);
                }
                else if (o is AccessRoleTypes)
                {
                    return GetAccessRoleInfo((AccessRoleTypes)o);
                }
                else if (o is PermissionRoleTypes)
                {
                    return GetPermissionRoleInfo((PermissionRoleTypes)o);
                }
                else
                {
                    // Reached only for entries that are none of the three role enums, which can
                    // come from the list passed to the ArrayList constructor.
                    return null;
                }
			}
		}

        /// <summary>
        /// Fills only the module layer: a display name chosen by the switch and the enum value
        /// itself. A value not named in the switch keeps whatever DisplayName AuthorizationRoleInfo
        /// starts with but still gets its EnumValue. Every access-level and permission result
        /// starts from this method's output.
        /// </summary>
        private AuthorizationRoleInfo GetModuleRoleInfo(ModuleRoleTypes role)
        {
            AuthorizationRoleInfo info = new AuthorizationRoleInfo();
            // A bare module is never fully defined; only the callers further up set this to true.
            info.IsFullyDefined = false;

            switch (role)
            {
                case ModuleRoleTypes.Assets:
                    info.Module.DisplayName = "Assets";
    
                    break;

                case ModuleRoleTypes.Customers:
                    info.Module.DisplayName = "Customers";

                    break;

                case ModuleRoleTypes.Incidents:
                    info.Module.DisplayName = "Incidents";

                    break;

                case ModuleRoleTypes.Reports:
                    info.Module.DisplayName = "Reports";

                    break;

                case ModuleRoleTypes.Archive:
                    info.Module.DisplayName = "Archive";

                    break;

                case ModuleRoleTypes.Survey:
                    info.Module.DisplayName = "Survey";

                    break;

                // LicenseManagement has a display name here and access roles in GetAccessRoleInfo,
                // but DefaultRoles grants nothing in it.
                case ModuleRoleTypes.LicenseManagement:
                    info.Module.DisplayName = "License Management";

                    break;

                case ModuleRoleTypes.Problems:
                    info.Module.DisplayName = "Problems";

                    break;

				case ModuleRoleTypes.Changes:
                    info.Module.DisplayName = "Changes";

                    break;

                case ModuleRoleTypes.Purchasing:
                    // The display text for the Purchasing value is Purchases, so the text shown
                    // differs from the enum name.
                    info.Module.DisplayName = "Purchases";

                    break;

                case ModuleRoleTypes.ServiceContracts:
                    info.Module.DisplayName = "Service Contracts";

                    break;

                case ModuleRoleTypes.Headlines:
                    info.Module.DisplayName = "Headlines";

                    break;

                case ModuleRoleTypes.FAQs:
                    info.Module.DisplayName = "FAQs";

                    break;

				case ModuleRoleTypes.Tabs:
                    info.Module.DisplayName = "Tabs";
                    break;

				case ModuleRoleTypes.Views:
                    info.Module.DisplayName = "Views";
                    break;

				case ModuleRoleTypes.Charts:
                    info.Module.DisplayName = "Charts";
                    break;

				case ModuleRoleTypes.Alerts:
                    info.Module.DisplayName = "Alerts";
                    break;

                case ModuleRoleTypes.ConfigurationItems:
                    info.Module.DisplayName = "Configuration Items";
                    break;
            }
            
            // Set after the switch so that it is filled even for values the switch does not name.
            info.Module.EnumValue = role;

            return info;
        }

        /// <summary>
        /// Fills the module and access layers. Each case replaces the fresh object with the
        /// module's result, so the module name and value come with it, and then sets the access
        /// display name. EnumValue is set after the switch for every input. For example,
        /// Asset_Editor gives Module Assets named Assets and AccessLevel Asset_Editor named Editor,
        /// not fully defined.
        /// </summary>
        private AuthorizationRoleInfo GetAccessRoleInfo(AccessRoleTypes role)
        {
            AuthorizationRoleInfo info = new AuthorizationRoleInfo();
            // Matters only for values not named in the switch, since every named case replaces
            // info with a module result that already has this false. An unnamed value comes back
            // with its module fields as AuthorizationRoleInfo creates them.
            info.IsFullyDefined = false;

            switch (role)
            {
                case AccessRoleTypes.Asset_Author:
                    // Author, Editor and Reader are display labels only; this method sets no
                    // ordering between them.
                    info = GetModuleRoleInfo(ModuleRoleTypes.Assets);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Asset_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Assets);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Asset_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Assets);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.Customer_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Customers);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Customer_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Customers);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Customer_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Customers);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.Incident_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Incidents);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Incident_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Incidents);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Incident_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Incidents);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                // The three report access levels are marked fully defined because no permission
                // maps under them in GetPermissionRoleInfo. Ad_Hoc_Reports and Report_Manager are
                // not part of DefaultRoles.
                case AccessRoleTypes.Report_Viewer:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Reports);
                    info.AccessLevel.DisplayName = "Viewer";
                    info.IsFullyDefined = true;
                    break;

                case AccessRoleTypes.Ad_Hoc_Reports:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Reports);
                    info.AccessLevel.DisplayName = "Ad-hoc Viewer";
                    info.IsFullyDefined = true;
                    break;

                case AccessRoleTypes.Report_Manager:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Reports);
                    info.AccessLevel.DisplayName = "Manage folders and reports";
                    info.IsFullyDefined = true;
                    break;

                case AccessRoleTypes.Survey_Viewer:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Survey);
                    info.AccessLevel.DisplayName = "Viewer";
                    info.IsFullyDefined = true;
                    break;

                case AccessRoleTypes.Archive_Viewer:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Archive);
                    info.AccessLevel.DisplayName = "Viewer";
                    info.IsFullyDefined = true;
                    break;

                case AccessRoleTypes.License_Management_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.LicenseManagement);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.License_Management_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.LicenseManagement);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.License_Management_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.LicenseManagement);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.Problem_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Problems);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Problem_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Problems);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Problem_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Problems);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.Change_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Changes);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Change_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Changes);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Change_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Changes);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.Purchasing_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Purchasing);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Purchasing_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Purchasing);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Purchasing_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Purchasing);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.ServiceContract_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ServiceContracts);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                // ServiceContract_Editor is the parent of the delete and edit service contract
                // permissions below, none of which DefaultRoles grants.
                case AccessRoleTypes.ServiceContract_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ServiceContracts);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.ServiceContract_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ServiceContracts);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                // Headline_Author and Headline_Editor have labels here and own permissions below,
                // though DefaultRoles grants only Headline_Reader.
                case AccessRoleTypes.Headline_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Headlines);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.Headline_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Headlines);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.Headline_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Headlines);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

                case AccessRoleTypes.FAQ_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.FAQs);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.FAQ_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.FAQs);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.FAQ_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.FAQs);
                    info.AccessLevel.DisplayName = "Reader";
                    break;

				// Workspace modules have only Author and Editor levels; no reader case exists here
				// for Tabs, Views, Charts or Alerts.
				case AccessRoleTypes.Tab_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Tabs);
                    info.AccessLevel.DisplayName = "Author";
                    break;

				case AccessRoleTypes.Tab_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Tabs);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

				case AccessRoleTypes.View_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Views);
                    info.AccessLevel.DisplayName = "Author";
                    break;

				case AccessRoleTypes.View_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Views);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

				case AccessRoleTypes.Chart_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Charts);
                    info.AccessLevel.DisplayName = "Author";
                    break;

				case AccessRoleTypes.Chart_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Charts);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

				case AccessRoleTypes.Alert_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Alerts);
                    info.AccessLevel.DisplayName = "Author";
                    break;

				case AccessRoleTypes.Alert_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.Alerts);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.ConfigurationItem_Author:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ConfigurationItems);
                    info.AccessLevel.DisplayName = "Author";
                    break;

                case AccessRoleTypes.ConfigurationItem_Editor:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ConfigurationItems);
                    info.AccessLevel.DisplayName = "Editor";
                    break;

                case AccessRoleTypes.ConfigurationItem_Reader:
                    info = GetModuleRoleInfo(ModuleRoleTypes.ConfigurationItems);
                    info.AccessLevel.DisplayName = "Reader";
                    break;
            }

            // Set for every input, including values not named in the switch.
            info.AccessLevel.EnumValue = role;

            return info;
        }

        /// <summary>
        /// Fills all three layers. It starts from the access-level result for the permission's
        /// parent role, which in turn starts from the module result, and then sets the permission
        /// display name. For example, Incident_View_All calls GetAccessRoleInfo(Incident_Reader),
        /// which calls GetModuleRoleInfo(Incidents). The result has Module Incidents named
        /// Incidents, AccessLevel Incident_Reader named Reader, Permission Incident_View_All named
        /// View All, and IsFullyDefined true.
        /// </summary>
        private AuthorizationRoleInfo GetPermissionRoleInfo(PermissionRoleTypes role)
        {
            // Used as is only for values the switch does not name. Those come back with just the
            // permission value and the fully defined flag set.
            AuthorizationRoleInfo info = new AuthorizationRoleInfo();

            switch (role)
            {
                 case PermissionRoleTypes.Asset_Create_New:
                    // Each case names its parent access role here, and that argument alone places
                    // the permission under Author, Editor or Reader. Moving a permission to
                    // another level means changing only this argument.
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Author);

                    info.Permission.DisplayName = "Create New Asset";

                    break;

                 case PermissionRoleTypes.Use_Multiple_Asset_Wizard:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Author);

                    info.Permission.DisplayName = "Use Multiple Asset Wizard";

                    break;

                 case PermissionRoleTypes.Asset_Scan:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Author);

                    info.Permission.DisplayName = "Create Scan / Comparison";

                    break;

                 // Asset deletion and scan deletion sit under Editor, while creating scans sits
                 // under Author and viewing them under Reader.
                 case PermissionRoleTypes.Asset_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Editor);

                    info.Permission.DisplayName = "Delete Asset";

                    break;

                 case PermissionRoleTypes.Asset_Edit:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Editor);

                    info.Permission.DisplayName = "Edit Asset";

                    break;

                 case PermissionRoleTypes.Asset_Scan_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Editor);

                    info.Permission.DisplayName = "Delete Scan / Comparison";

                    break;

                 case PermissionRoleTypes.Asset_Edit_Used_Count:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Editor);

                    info.Permission.DisplayName = "Edit Count Used";

                    break;

                 case PermissionRoleTypes.Asset_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Reader);

                    info.Permission.DisplayName = "View Asset";

                    break;

                 case PermissionRoleTypes.Asset_Scan_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.Asset_Reader);

                    info.Permission.DisplayName = "View Scan / Comparison";

                    break;

                 // License Management permissions use plain labels. The module layer taken from
                 // the parent role is what tells them apart from other modules' Create New or
                 // Delete.
                 case PermissionRoleTypes.License_Management_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.License_Management_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.License_Management_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.License_Management_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.License_Management_Edit:
                    info = GetAccessRoleInfo(AccessRoleTypes.License_Management_Editor);

                    info.Permission.DisplayName = "Edit";

                    break;

                 case PermissionRoleTypes.License_Management_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.License_Management_Reader);

                    info.Permission.DisplayName = "View";

                    break;

                 case PermissionRoleTypes.Customer_Change_EUD_Access:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Editor);

                    info.Permission.DisplayName = "Change EUD Access";

                    break;

                 case PermissionRoleTypes.Customer_Change_EUD_Password:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Editor);

                    info.Permission.DisplayName = "Change EUD Password";

                    break;

                 case PermissionRoleTypes.Customer_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.Customer_Create_New_From_Change:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Author);

                    info.Permission.DisplayName = "Create New from Change";

                    break;

                 case PermissionRoleTypes.Customer_Create_New_From_Incident:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Author);

                    info.Permission.DisplayName = "Create New from Incident";

                    break;

                 case PermissionRoleTypes.Customer_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.Customer_Edit:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Editor);

                    info.Permission.DisplayName = "Edit";

                    break;

                 case PermissionRoleTypes.Customer_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.Customer_Reader);

                    info.Permission.DisplayName = "View";

                    break;

                 // Every Incident permission that changes an existing incident maps under
                 // Incident_Editor. Only create, work history and workflow use map under
                 // Incident_Author.
                 case PermissionRoleTypes.Incident_Add_Additional_Customer:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Add Additional Customer";

                    break;

                 case PermissionRoleTypes.Incident_Remove_Additional_Customer:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Remove Additional Customer";

                    break;

                 case PermissionRoleTypes.Incident_Change_Customer:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Customer";

                    break;

                 case PermissionRoleTypes.Incident_Change_Priority:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Priority";

                    break;
                 case PermissionRoleTypes.Incident_Change_Status:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Status";

                    break;

                 case PermissionRoleTypes.Incident_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.Incident_Edit_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Edit All";

                    break;

                 case PermissionRoleTypes.Incident_Edit_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Edit My Assigned";

                    break;

                 case PermissionRoleTypes.Incident_Edit_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Edit My Authored";

                    break;

                 case PermissionRoleTypes.Incident_Edit_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Edit My Groups";

                    break;

                 case PermissionRoleTypes.Incident_Edit_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Edit My Location";

                    break;

                 case PermissionRoleTypes.Incident_Schedule_Recurring:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Schedule Recurring Ticket";

                    break;

                 case PermissionRoleTypes.Incident_Route:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Route";

                    break;

                 case PermissionRoleTypes.Incident_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.Incident_Add_Work_History:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Author);

                    info.Permission.DisplayName = "Add Work History to All";

                    break;

                 // The label differs from the enum name: Use_Workflows is shown as Use Hierarchy
                 // Templates, and Change_Use_Workflows below uses the same label.
                 case PermissionRoleTypes.Incident_Use_Workflows:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Author);

                    info.Permission.DisplayName = "Use Hierarchy Templates";

                    break;

                 // The five view scopes are separate permissions under the same reader role.
                 // Holding View_All does not add the narrower ones to the list, nor the other way
                 // round.
                 case PermissionRoleTypes.Incident_View_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Reader);

                    info.Permission.DisplayName = "View All";

                    break;

                 case PermissionRoleTypes.Incident_View_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Reader);

                    info.Permission.DisplayName = "View My Assigned";

                    break;

                 case PermissionRoleTypes.Incident_View_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Reader);

                    info.Permission.DisplayName = "View My Authored";

                    break;

                 case PermissionRoleTypes.Incident_View_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Reader);

                    info.Permission.DisplayName = "View My Groups";

                    break;

                 case PermissionRoleTypes.Incident_View_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Reader);

                    info.Permission.DisplayName = "View My Location";

                    break;
                 
                 // Route_By_Group_Only sits under Incident_Editor beside Incident_Route. The two
                 // are separate entries, and DefaultRoles grants only Incident_Route.
                 case PermissionRoleTypes.Incident_Route_By_Group_Only:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Route By Group Only";

                    break;

                 case PermissionRoleTypes.Incident_Change_Approvers:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Approvers";

                    break;

                 case PermissionRoleTypes.Incident_Change_Impact:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Impact";

                    break;

                 case PermissionRoleTypes.Incident_Change_Urgency:
                    info = GetAccessRoleInfo(AccessRoleTypes.Incident_Editor);

                    info.Permission.DisplayName = "Change Urgency";

                    break;

                 case PermissionRoleTypes.Problem_Change_Priority:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Change Priority";

                    break;
                 case PermissionRoleTypes.Problem_Change_Status:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Change Status";

                    break;

                 case PermissionRoleTypes.Problem_Change_Impact:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Change Impact";

                    break;

                 case PermissionRoleTypes.Problem_Change_Urgency:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Change Urgency";

                    break;

                 case PermissionRoleTypes.Problem_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.Problem_Edit_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Edit All";

                    break;

                 case PermissionRoleTypes.Problem_Edit_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Edit My Assigned";

                    break;

                 case PermissionRoleTypes.Problem_Edit_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Edit My Authored";

                    break;

                 case PermissionRoleTypes.Problem_Edit_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Edit My Groups";

                    break;

                 case PermissionRoleTypes.Problem_Edit_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Edit My Location";

                    break;

                 case PermissionRoleTypes.Problem_Route:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Route";

                    break;

                 case PermissionRoleTypes.Problem_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.Problem_Add_Work_History:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Author);

                    info.Permission.DisplayName = "Add Work History to All";

                    break;

                 case PermissionRoleTypes.Problem_View_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Reader);

                    info.Permission.DisplayName = "View All";

                    break;

                 case PermissionRoleTypes.Problem_View_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Reader);

                    info.Permission.DisplayName = "View My Assigned";

                    break;

                 case PermissionRoleTypes.Problem_View_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Reader);

                    info.Permission.DisplayName = "View My Authored";

                    break;

                 case PermissionRoleTypes.Problem_View_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Reader);

                    info.Permission.DisplayName = "View My Groups";

                    break;

                 case PermissionRoleTypes.Problem_View_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Reader);

                    info.Permission.DisplayName = "View My Location";

                    break;
                 
                 // Problem_Route_By_Group_Only and Problem_Publish both map under Problem_Editor,
                 // and neither appears in DefaultRoles.
                 case PermissionRoleTypes.Problem_Route_By_Group_Only:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Route By Group Only";

                    break;

                 case PermissionRoleTypes.Problem_Publish:
                    info = GetAccessRoleInfo(AccessRoleTypes.Problem_Editor);

                    info.Permission.DisplayName = "Publish";

                    break;

                 case PermissionRoleTypes.Change_Change_Priority:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Change Priority";

                    break;
                 case PermissionRoleTypes.Change_Change_Status:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Change Status";

                    break;

                 case PermissionRoleTypes.Change_Change_Impact:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Change Impact";

                    break;

                 case PermissionRoleTypes.Change_Change_Urgency:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Change Urgency";

                    break;

                 case PermissionRoleTypes.Change_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.Change_Edit_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Edit All";

                    break;

                 case PermissionRoleTypes.Change_Edit_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Edit My Assigned";

                    break;

                 case PermissionRoleTypes.Change_Edit_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Edit My Authored";

                    break;

                 case PermissionRoleTypes.Change_Edit_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Edit My Groups";

                    break;

                 case PermissionRoleTypes.Change_Edit_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Edit My Location";

                    break;

                 case PermissionRoleTypes.Change_Route:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Route";

                    break;

                 case PermissionRoleTypes.Change_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.Change_Add_Work_History:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Author);

                    info.Permission.DisplayName = "Add Work History to All";

                    break;

                 case PermissionRoleTypes.Change_View_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Reader);

                    info.Permission.DisplayName = "View All";

                    break;

                 case PermissionRoleTypes.Change_View_My_Assigned:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Reader);

                    info.Permission.DisplayName = "View My Assigned";

                    break;

                 case PermissionRoleTypes.Change_View_My_Authored:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Reader);

                    info.Permission.DisplayName = "View My Authored";

                    break;

                 case PermissionRoleTypes.Change_View_My_Groups:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Reader);

                    info.Permission.DisplayName = "View My Groups";

                    break;

                 case PermissionRoleTypes.Change_View_My_Location:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Reader);

                    info.Permission.DisplayName = "View My Location";

                    break;
                 
                 // Change_Route_By_Group_Only sits under Change_Editor and is absent from
                 // DefaultRoles, like its Incident and Problem counterparts.
                 case PermissionRoleTypes.Change_Route_By_Group_Only:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Route By Group Only";

                    break;

                 case PermissionRoleTypes.Change_Use_Workflows:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Author);

                    info.Permission.DisplayName = "Use Hierarchy Templates";

                    break;

                 case PermissionRoleTypes.Change_Change_Approvers:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Change Approvers";

                    break;

                 // Recurring scheduling is an editor permission for Changes, as
                 // Incident_Schedule_Recurring is for Incidents, and each label names its own work
                 // item kind.
                 case PermissionRoleTypes.Change_Schedule_Recurring:
                    info = GetAccessRoleInfo(AccessRoleTypes.Change_Editor);

                    info.Permission.DisplayName = "Schedule Recurring Change";

                    break;

                 // Purchasing splits view permissions by object kind (orders, requests and
                 // products) rather than by the assigned or authored scopes used by Incidents,
                 // Problems and Changes.
                 case PermissionRoleTypes.Purchasing_View_Requests:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Reader);

                    info.Permission.DisplayName = "View Purchase Requests";

                    break;

                 case PermissionRoleTypes.Purchasing_View_Orders:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Reader);

                    info.Permission.DisplayName = "View Purchase Orders";

                    break;

                 case PermissionRoleTypes.Purchasing_View_Products:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Reader);

                    info.Permission.DisplayName = "View Products";

                    break;

                 case PermissionRoleTypes.Purchasing_Author_Requests:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Author);

                    info.Permission.DisplayName = "Create New Purchase Request";

                    break;

                 case PermissionRoleTypes.Purchasing_Author_Products:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Author);

                    info.Permission.DisplayName = "Create New Product";

                    break;

                 case PermissionRoleTypes.Purchasing_Author_Use_Templates:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Author);

                    info.Permission.DisplayName = "Use Purchase Request Templates";

                    break;

                 case PermissionRoleTypes.Purchasing_Edit_Requests:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Edit Purchase Requests";

                    break;

                 case PermissionRoleTypes.Purchasing_Edit_Orders:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Edit Purchase Orders";

                    break;

                 case PermissionRoleTypes.Purchasing_Edit_Products:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Edit Products";

                    break;

                 // Shown as Edit Purchase Status although the enum name refers to request status.
                 // Labels are free text and need not follow enum names.
                 case PermissionRoleTypes.Purchasing_Edit_Request_Status:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Edit Purchase Status";

                    break;

                 case PermissionRoleTypes.Purchasing_Delete_Requests:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Delete Purchase Requests";

                    break;

                 case PermissionRoleTypes.Purchasing_Delete_Orders:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Delete Purchase Orders";

                    break;

                 case PermissionRoleTypes.Purchasing_Delete_Products:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Delete Products";

                    break;

                 case PermissionRoleTypes.Purchasing_Change_Approvers:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Change Approvers";

                    break;

                 case PermissionRoleTypes.Purchasing_Edit_Order_Line_Items:
                    info = GetAccessRoleInfo(AccessRoleTypes.Purchasing_Editor);

                    info.Permission.DisplayName = "Edit Purchase Order Line Items";

                    break;

                 // The label says Work Items although the enum name says Tickets; only the label
                 // is stored in DisplayName.
                 case PermissionRoleTypes.Service_Contract_Author_Create_Courtesy_Tickets:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Author);

                    info.Permission.DisplayName = "Create Courtesy Work Items";

                    break;

                case PermissionRoleTypes.Service_Contract_Author_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Author);

                    info.Permission.DisplayName = "Create New";
                    break;

                 case PermissionRoleTypes.Service_Contract_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.Service_Contract_Edit_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Edit All";

                    break;

                // A single permission covers asset, company and customer changes, as its label
                // states.
                case PermissionRoleTypes.Service_Contract_Edit_Change_Company_Customer:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Change Asset, Company, and Customer";

                    break;

                 case PermissionRoleTypes.Service_Contract_Edit_Change_Hours_of_Operation:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Change Hours of Operation";

                    break;

                 case PermissionRoleTypes.Service_Contract_Edit_Change_Status:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Change Status";

                    break;

                 case PermissionRoleTypes.Service_Contract_Edit_Override_Used_Count:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Override Used Count";

                    break;

                 case PermissionRoleTypes.Service_Contract_Edit_Expired_Contracts:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Editor);

                    info.Permission.DisplayName = "Edit Expired Contracts";

                    break;

                 // View_Active and View_All are separate reader permissions; DefaultRoles grants
                 // View_Active only.
                 case PermissionRoleTypes.Service_Contract_View_Active:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Reader);

                    info.Permission.DisplayName = "View Active";

                    break;

                 case PermissionRoleTypes.Service_Contract_View_All:
                    info = GetAccessRoleInfo(AccessRoleTypes.ServiceContract_Reader);

                    info.Permission.DisplayName = "View All";

                    break;

                 // Headline and FAQ permissions split the same way: view under Reader, create
                 // under Author, and edit and delete under Editor.
                 case PermissionRoleTypes.Headline_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.Headline_Reader);

                    info.Permission.DisplayName = "View";

                    break;

                 case PermissionRoleTypes.Headline_Create_New:
                    info = GetAccessRoleInfo(AccessRoleTypes.Headline_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.Headline_Edit:
                    info = GetAccessRoleInfo(AccessRoleTypes.Headline_Editor);

                    info.Permission.DisplayName = "Edit";

                    break;

                 case PermissionRoleTypes.Headline_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.Headline_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.FAQ_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Reader);

                    info.Permission.DisplayName = "View";

                    break;

                 case PermissionRoleTypes.FAQ_Create_New_FAQs:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Author);

                    info.Permission.DisplayName = "Create New FAQ";

                    break;

                 case PermissionRoleTypes.FAQ_Create_New_Topics:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Author);

                    info.Permission.DisplayName = "Create New Topics";

                    break;

                 case PermissionRoleTypes.FAQ_Edit_FAQs:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Editor);

                    info.Permission.DisplayName = "Edit FAQs";

                    break;

                 case PermissionRoleTypes.FAQ_Edit_Topics:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Editor);

                    info.Permission.DisplayName = "Edit FAQ Topics";

                    break;

                 case PermissionRoleTypes.FAQ_Delete_FAQs:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Editor);

                    info.Permission.DisplayName = "Delete FAQs";

                    break;

                 case PermissionRoleTypes.FAQ_Delete_Topics:
                    info = GetAccessRoleInfo(AccessRoleTypes.FAQ_Editor);

                    info.Permission.DisplayName = "Delete Topics";

                    break;

				// Tabs
				 case PermissionRoleTypes.Tab_Create_Private:
                    // Workspace permissions follow one split across all four modules: create under
                    // Author, and edit and delete under Editor, each in a private and a shared
                    // form.
                    info = GetAccessRoleInfo(AccessRoleTypes.Tab_Author);
                    info.Permission.DisplayName = "Create Private";
                    break;
				 case PermissionRoleTypes.Tab_Create_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Tab_Author);
                    info.Permission.DisplayName = "Create Shared";
                    break;

				// Views
				 case PermissionRoleTypes.View_Create_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Author);
                    info.Permission.DisplayName = "Create Private";
                    break;
				 case PermissionRoleTypes.View_Create_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Author);
                    info.Permission.DisplayName = "Create Shared";
                    break;
				 // Custom creation exists only for Views; no other workspace module has a matching
				 // permission here.
				 case PermissionRoleTypes.View_Create_Custom:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Author);
                    info.Permission.DisplayName = "Create Custom";
                    break;

				// Charts
				 case PermissionRoleTypes.Chart_Create_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.Chart_Author);
                    info.Permission.DisplayName = "Create Private";
                    break;
				 case PermissionRoleTypes.Chart_Create_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Chart_Author);
                    info.Permission.DisplayName = "Create Shared";
                    break;

				// Alerts
				 case PermissionRoleTypes.Alert_Create_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.Alert_Author);
                    info.Permission.DisplayName = "Create Private";
                    break;
				 case PermissionRoleTypes.Alert_Create_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Alert_Author);
                    info.Permission.DisplayName = "Create Shared";
                    break;

				// Tabs
				 case PermissionRoleTypes.Tab_Edit_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Tab_Editor);
                    info.Permission.DisplayName = "Edit Shared";
                    break;
				// Views
				 case PermissionRoleTypes.View_Edit_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Editor);
                    info.Permission.DisplayName = "Edit Shared";
                    break;
				// Charts
				 case PermissionRoleTypes.Chart_Edit_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Chart_Editor);
                    info.Permission.DisplayName = "Edit Shared";
                    break;
				// Alerts
				 case PermissionRoleTypes.Alert_Edit_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Alert_Editor);
                    info.Permission.DisplayName = "Edit Shared";
                    break;

				// Tabs
				 case PermissionRoleTypes.Tab_Delete_Private:
                    // Deleting even private items maps under the Editor level. The private delete
                    // permissions granted by DefaultRoles therefore sit under Tab_Editor and the
                    // other workspace editor roles.
                    info = GetAccessRoleInfo(AccessRoleTypes.Tab_Editor);
                    info.Permission.DisplayName = "Delete Private";
                    break;
				 case PermissionRoleTypes.Tab_Delete_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Tab_Editor);
                    info.Permission.DisplayName = "Delete Shared";
                    break;

				// Views
				 case PermissionRoleTypes.View_Delete_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Editor);
                    info.Permission.DisplayName = "Delete Private";
                    break;
				 case PermissionRoleTypes.View_Delete_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.View_Editor);
                    info.Permission.DisplayName = "Delete Shared";
                    break;

				// Charts
				 case PermissionRoleTypes.Chart_Delete_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.Chart_Editor);
                    info.Permission.DisplayName = "Delete Private";
                    break;
				 case PermissionRoleTypes.Chart_Delete_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Chart_Editor);
                    info.Permission.DisplayName = "Delete Shared";
                    break;

				// Alerts
				 case PermissionRoleTypes.Alert_Delete_Private:
                    info = GetAccessRoleInfo(AccessRoleTypes.Alert_Editor);
                    info.Permission.DisplayName = "Delete Private";
                    break;
				 case PermissionRoleTypes.Alert_Delete_Shared:
                    info = GetAccessRoleInfo(AccessRoleTypes.Alert_Editor);
                    info.Permission.DisplayName = "Delete Shared";
                    break;

                 // Configuration item permissions follow the single-scope pattern of Customers and
                 // Assets: create under Author, edit and delete under Editor, and view under
                 // Reader.
                 case PermissionRoleTypes.ConfigurationItem_Create:
                    info = GetAccessRoleInfo(AccessRoleTypes.ConfigurationItem_Author);

                    info.Permission.DisplayName = "Create New";

                    break;

                 case PermissionRoleTypes.ConfigurationItem_Delete:
                    info = GetAccessRoleInfo(AccessRoleTypes.ConfigurationItem_Editor);

                    info.Permission.DisplayName = "Delete";

                    break;

                 case PermissionRoleTypes.ConfigurationItem_Edit:
                    info = GetAccessRoleInfo(AccessRoleTypes.ConfigurationItem_Editor);

                    info.Permission.DisplayName = "Edit";

                    break;

                 case PermissionRoleTypes.ConfigurationItem_View:
                    info = GetAccessRoleInfo(AccessRoleTypes.ConfigurationItem_Reader);

                    info.Permission.DisplayName = "View";

                    break;
            }

            // Set after the switch, overriding whatever the access and module layers returned.
            // Every permission result therefore reports fully defined, including values the switch
            // does not name.
            info.IsFullyDefined = true;
            // Filled for every input, so the permission value is present even when no case
            // matched.
            info.Permission.EnumValue = role;
            return info;
        }

		/// <summary>
		/// Advances the shared index and reports whether it now points at an entry. On reaching the
		/// end it resets the index to -1 before returning false, so a later MoveNext starts over.
		/// With two entries: -1 to 0 returns true, 0 to 1 returns true, and 1 to 2 resets to -1 and
		/// returns false. An empty list returns false on the first call.
		/// </summary>
		public bool MoveNext()
		{
            _enumIndex++;

			// Count is read on each call, so entries added during a loop are reached, and removing
			// entries can end the loop early. Nothing detects the change.
			if (_enumIndex >= roles.Count)
			{
                _enumIndex = -1;

				return false;
			}

			return true;
		}

		/// <summary>
		/// Resets and hands back the instance itself rather than a separate enumerator, so all
		/// loops over the same object share one position.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
            // Without this reset, a foreach started after an interrupted loop would resume from
            // the old position.
            Reset();
            return this;
		}
		#endregion
	}
}
