/*
 * Defines the support-representative shape the API serializes, plus an explicit conversion that
 * fills it from the internal representative entity. The conversion copies the identifier
 * unconditionally and copies each other value only when the entity's load span requested it or
 * reports a state other than NotLoaded. Related objects go through their own explicit conversions,
 * and the group list goes through GroupCollection.ConvertToApiList. When roles are loaded, a
 * private helper turns the entity's role set into nested permission flags, but only while the
 * global PermissionsEnabled setting is on. Values that are not copied keep their defaults: null
 * for strings and objects, false for flags, zero for counts.
 */
using System.Collections.Generic;
using PermissionRoleTypes = mivaTix.Framework.Web.PermissionRoleTypes;

// ReSharper disable CheckNamespace
namespace Fenvolia.cSupport.Api.Entities
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization, under the contract
    /// namespace given on the attribute. Members the conversion leaves untouched serialize with
    /// their default values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://fenvolia.com/")]
    public class SupportRepresentative
    {
        private int _identifier;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _firstName;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        private string _lastName;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        private string _emailAddress;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        private string _pagerAddress;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string PagerAddress
        {
            get { return _pagerAddress; }
            set { _pagerAddress = value; }
        }

        /// <summary>
        /// Defaults to false, so a representative converted without this span reads as unavailable
        /// for routing, the same as a real false.
        /// </summary>
        private bool _isAvailableForRouting;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsAvailableForRouting
        {
            get { return _isAvailableForRouting; }
            set { _isAvailableForRouting = value; }
        }

        private bool _allowApproverOverride;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool AllowApproverOverride
        {
            get { return _allowApproverOverride; }
            set { _allowApproverOverride = value; }
        }

        private string _phone;
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        private bool _enableMobileStyles;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool EnableMobileStyles
        {
            get { return _enableMobileStyles; }
            set { _enableMobileStyles = value; }
        }

        /// <summary>
        /// Stays 0 when its span is not loaded, which reads the same as a real count of zero.
        /// </summary>
        private int _mobileCustomFieldCount;
        [System.Runtime.Serialization.DataMemberAttribute]
        public int MobileCustomFieldCount
        {
            get { return _mobileCustomFieldCount; }
            set { _mobileCustomFieldCount = value; }
        }

        /// <summary>
        /// Location, DefaultGroup and AvatarImage are set through explicit conversions from the
        /// entity's related objects. Each stays null when its span is not loaded.
        /// </summary>
        private Location _location;
        [System.Runtime.Serialization.DataMemberAttribute]
        public Location Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private Group _defaultGroup;
        [System.Runtime.Serialization.DataMemberAttribute]
        public Group DefaultGroup
        {
            get { return _defaultGroup; }
            set { _defaultGroup = value; }
        }

        private UserAvatarImage _avatarImage;
        [System.Runtime.Serialization.DataMemberAttribute]
        public UserAvatarImage AvatarImage
        {
            get { return _avatarImage; }
            set { _avatarImage = value; }
        }
        
        /// <summary>
        /// Filled only through GroupCollection.ConvertToApiList when the Groups span qualifies.
        /// Otherwise it is null, not an empty list, so callers need a null check before iterating.
        /// </summary>
        private List<Group> _groups;
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<Group> Groups
        {
            get { return _groups; }
            set { _groups = value; }
        }

        /// <summary>
        /// Null unless the entity's Roles span qualifies. When it does, this object and all three
        /// of its parts are created, even if permission checks are disabled globally.
        /// </summary>
        private SupportRepresentativePermissions _permissions;
        [System.Runtime.Serialization.DataMemberAttribute]
        public SupportRepresentativePermissions Permissions
        {
            get { return _permissions; }
            set { _permissions = value; }
        }

        /// <summary>
        /// Requires a non-null entity, because Identifier is read before any load-span check. Every
        /// optional value uses the same test: Load true, or State not NotLoaded. Example: a span
        /// that requested only FirstName and Roles, with all others NotLoaded, yields Identifier,
        /// FirstName and a Permissions object. LastName, Location and Groups stay null, and
        /// IsAvailableForRouting stays false.
        /// </summary>
        public static explicit operator SupportRepresentative(Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentativeEntity)
        {
            SupportRepresentative supportRepresentative = new SupportRepresentative();
            supportRepresentative.Identifier = supportRepresentativeEntity.Identifier;

            // Load true copies a value requested for this load. A State other than NotLoaded
            // copies a value already present, even though this load did not request it.
            if ((supportRepresentativeEntity.LoadSpan.FirstName.Load == true) || (supportRepresentativeEntity.LoadSpan.FirstName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.FirstName = supportRepresentativeEntity.FirstName;
            }

            if ((supportRepresentativeEntity.LoadSpan.LastName.Load == true) || (supportRepresentativeEntity.LoadSpan.LastName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.LastName = supportRepresentativeEntity.LastName;
            }

            if ((supportRepresentativeEntity.LoadSpan.EmailAddress.Load == true) || (supportRepresentativeEntity.LoadSpan.EmailAddress.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.EmailAddress = supportRepresentativeEntity.EmailAddress;
            }

            if ((supportRepresentativeEntity.LoadSpan.PagerAddress.Load == true) || (supportRepresentativeEntity.LoadSpan.PagerAddress.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.PagerAddress = supportRepresentativeEntity.PagerAddress;
            }

            if ((supportRepresentativeEntity.LoadSpan.IsAvailableForRouting.Load == true) || (supportRepresentativeEntity.LoadSpan.IsAvailableForRouting.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.IsAvailableForRouting = supportRepresentativeEntity.IsAvailableForRouting;
            }

            if ((supportRepresentativeEntity.LoadSpan.AllowApproverOverride.Load == true) || (supportRepresentativeEntity.LoadSpan.AllowApproverOverride.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.AllowApproverOverride = supportRepresentativeEntity.AllowApproverOverride;
            }

            if ((supportRepresentativeEntity.LoadSpan.Phone.Load == true) || (supportRepresentativeEntity.LoadSpan.Phone.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.Phone = supportRepresentativeEntity.Phone;
            }

            if ((supportRepresentativeEntity.LoadSpan.EnableMobileStyles.Load == true) || (supportRepresentativeEntity.LoadSpan.EnableMobileStyles.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.EnableMobileStyles = supportRepresentativeEntity.EnableMobileStyles;
            }

            if ((supportRepresentativeEntity.LoadSpan.MobileCustomFieldCount.Load == true) || (supportRepresentativeEntity.LoadSpan.MobileCustomFieldCount.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.MobileCustomFieldCount = supportRepresentativeEntity.MobileCustomFieldCount;
            }

            // The nested object is produced by the explicit operator on the API Location type, so
            // what it contains depends on that operator.
            if ((supportRepresentativeEntity.LoadSpan.Location.Load == true) || (supportRepresentativeEntity.LoadSpan.Location.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.Location = (Location)supportRepresentativeEntity.Location;
            }

            if ((supportRepresentativeEntity.LoadSpan.DefaultGroup.Load == true) || (supportRepresentativeEntity.LoadSpan.DefaultGroup.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.DefaultGroup = (Group)supportRepresentativeEntity.DefaultGroup;
            }

            if ((supportRepresentativeEntity.LoadSpan.AvatarImage.Load == true) || (supportRepresentativeEntity.LoadSpan.AvatarImage.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                supportRepresentative.AvatarImage = (UserAvatarImage)supportRepresentativeEntity.AvatarImage;
            }

            if ((supportRepresentativeEntity.LoadSpan.Groups.Load == true) || (supportRepresentativeEntity.LoadSpan.Groups.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                // The entity's whole Groups collection is passed to
                // GroupCollection.ConvertToApiList, and the List<Group> it returns is stored as
                // is.
                supportRepresentative.Groups = Fenvolia.cSupport.Entities.Collections.GroupCollection.ConvertToApiList(supportRepresentativeEntity.Groups);
            }

            // The Roles span decides whether permissions are built at all. The roles themselves
            // are not copied to the API object, only the flags derived from them.
            if ((supportRepresentativeEntity.LoadSpan.Roles.Load == true) ||
                (supportRepresentativeEntity.LoadSpan.Roles.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded))
            {
                // Runs after all other values are copied. It reads only the entity's Roles and the
                // global setting and writes only Permissions, so its place in the sequence does
                // not change the other values.
                LoadSupportRepPermissions(supportRepresentative, supportRepresentativeEntity);
            }

            return supportRepresentative;
        }

        /// <summary>
        /// Builds the permission tree for one representative by testing the entity's Roles for one
        /// PermissionRoleTypes constant per flag. Each flag is an independent Contains check, so
        /// holding a broad role such as Incident_Edit_All does not set narrower flags like
        /// HasEditMyAssigned. A caller that wants the union has to test each flag.
        /// </summary>
        private static void LoadSupportRepPermissions(SupportRepresentative supportRepresentative, Fenvolia.cSupport.Entities.SupportRepresentative supportRepresentativeEntity)
        {
            // The object and its Customer, Incident and Change parts are created before the global
            // check. Callers therefore get non-null parts even when permissions are disabled.
            supportRepresentative.Permissions = new SupportRepresentativePermissions
            {
                Customer = new SupportRepresentativePermissions.CustomerPermissions(),
                Incident = new SupportRepresentativePermissions.IncidentPermissions(),
                Change = new SupportRepresentativePermissions.ChangePermissions()
            };

            // With the global PermissionsEnabled setting off, the method returns here without
            // reading Roles. Every flag keeps whatever value the parts' parameterless constructors
            // gave it.
            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.PermissionsEnabled) return;

            // Customer flags. HasViewAll is set from the Customer_View role, not a role named with
            // View_All, so property names and role names do not match one to one.
            supportRepresentative.Permissions.Customer.HasViewAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_View);
            supportRepresentative.Permissions.Customer.HasCreateNew = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Create_New);
            supportRepresentative.Permissions.Customer.HasCreateNewFromIncident = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Create_New_From_Incident);
            supportRepresentative.Permissions.Customer.HasEdit = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Edit);
            supportRepresentative.Permissions.Customer.HasChangeEudPassword = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Change_EUD_Password);
            supportRepresentative.Permissions.Customer.HasChangeEudAccess = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Change_EUD_Access);
            supportRepresentative.Permissions.Customer.HasDelete = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Customer_Delete);

            // Incident flags. The view and edit scopes (all, assigned, authored, groups, location)
            // are separate roles, and none is derived from another.
            supportRepresentative.Permissions.Incident.HasViewAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_View_All);
            supportRepresentative.Permissions.Incident.HasViewMyAssigned = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_View_My_Assigned);
            supportRepresentative.Permissions.Incident.HasViewMyAuthored = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_View_My_Authored);
            supportRepresentative.Permissions.Incident.HasViewMyGroups = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_View_My_Groups);
            supportRepresentative.Permissions.Incident.HasViewMyLocation = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_View_My_Location);
            supportRepresentative.Permissions.Incident.HasCreateNew = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Create_New);
            // HasUseHierarchyTemplate is driven by the Incident_Use_Workflows role, whose name
            // differs from the property. Renaming either side needs care to keep the pair linked.
            supportRepresentative.Permissions.Incident.HasUseHierarchyTemplate = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Use_Workflows);
            // HasAddWorkHistoryToAll is set from Incident_Add_Work_History, whose name carries no
            // scope.
            supportRepresentative.Permissions.Incident.HasAddWorkHistoryToAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Add_Work_History);
            supportRepresentative.Permissions.Incident.HasEditAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Edit_All);
            supportRepresentative.Permissions.Incident.HasEditMyAssigned = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Edit_My_Assigned);
            supportRepresentative.Permissions.Incident.HasEditMyAuthored = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Edit_My_Authored);
            supportRepresentative.Permissions.Incident.HasEditMyGroups = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Edit_My_Groups);
            supportRepresentative.Permissions.Incident.HasEditMyLocation = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Edit_My_Location);
            supportRepresentative.Permissions.Incident.HasChangeCustomer = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Change_Customer);
            supportRepresentative.Permissions.Incident.HasChangePriority = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Change_Priority);
            supportRepresentative.Permissions.Incident.HasChangeStatus = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Change_Status);
            supportRepresentative.Permissions.Incident.HasRoute = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Route);
            // HasRoute and HasRouteByGroupOnly come from two separate roles, so both can be true
            // at once. Nothing here decides which one takes precedence.
            supportRepresentative.Permissions.Incident.HasRouteByGroupOnly = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Route_By_Group_Only);
            supportRepresentative.Permissions.Incident.HasDelete = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Delete);
            supportRepresentative.Permissions.Incident.HasChangeImpact = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Change_Impact);
            supportRepresentative.Permissions.Incident.HasChangeUrgency = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Incident_Change_Urgency);

            // Change flags mirror the incident block role for role, except that there is no
            // change-customer flag. They read only Change_ roles, so an incident role never sets a
            // change flag.
            supportRepresentative.Permissions.Change.HasViewAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_View_All);
            supportRepresentative.Permissions.Change.HasViewMyAssigned = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_View_My_Assigned);
            supportRepresentative.Permissions.Change.HasViewMyAuthored = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_View_My_Authored);
            supportRepresentative.Permissions.Change.HasViewMyGroups = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_View_My_Groups);
            supportRepresentative.Permissions.Change.HasViewMyLocation = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_View_My_Location);
            supportRepresentative.Permissions.Change.HasCreateNew = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Create_New);
            // As in the incident block, HasUseHierarchyTemplate reads Change_Use_Workflows and
            // HasAddWorkHistoryToAll reads Change_Add_Work_History.
            supportRepresentative.Permissions.Change.HasUseHierarchyTemplate = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Use_Workflows);
            supportRepresentative.Permissions.Change.HasAddWorkHistoryToAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Add_Work_History);
            supportRepresentative.Permissions.Change.HasEditAll = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Edit_All);
            supportRepresentative.Permissions.Change.HasEditMyAssigned = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Edit_My_Assigned);
            supportRepresentative.Permissions.Change.HasEditMyAuthored = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Edit_My_Authored);
            supportRepresentative.Permissions.Change.HasEditMyGroups = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Edit_My_Groups);
            supportRepresentative.Permissions.Change.HasEditMyLocation = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Edit_My_Location);
            supportRepresentative.Permissions.Change.HasChangePriority = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Change_Priority);
            supportRepresentative.Permissions.Change.HasChangeStatus = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Change_Status);
            supportRepresentative.Permissions.Change.HasRoute = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Route);
            supportRepresentative.Permissions.Change.HasRouteByGroupOnly = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Route_By_Group_Only);
            supportRepresentative.Permissions.Change.HasDelete = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Delete);
            // Impact and urgency are roles separate from priority here too, so HasChangePriority
            // being true implies neither of them.
            supportRepresentative.Permissions.Change.HasChangeImpact = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Change_Impact);
            supportRepresentative.Permissions.Change.HasChangeUrgency = supportRepresentativeEntity.Roles.Contains(PermissionRoleTypes.Change_Change_Urgency);
        }
    }
}
