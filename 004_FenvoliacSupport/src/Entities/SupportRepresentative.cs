/*
 * Represents a support representative on top of its generated base, adding lazily filled
 * collections, a hashed password, display names, a time zone lookup and the identity strings that
 * several interfaces read. Each collection getter calls SupportRepresentativeService.Fill(this)
 * while the entity is neither new nor loading and that collection's span is Unloaded, then creates
 * an empty collection if none is held. Apart from Roles, each collection is made to share its load
 * span object with the matching LoadSpan entry, so a state change is seen by both. The other
 * setters call VerifyIsEditable, then mark the span Loaded while IsLoading and Dirty otherwise.
 * Read-only state passes from the entity down to its collections.
 */
using System;
using System.Web.Security;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Globalization;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Entities
{
    public class SupportRepresentative : Generated.SupportRepresentativeBase, IGroupMember, IApprover, IOthersToNotify, IVendor, IAccessRestrictor, IServiceContractContact
    {
        /// <summary>
        /// Starts at -1 and changes only through the SupportCenterId setter; no constructor or
        /// conversion in this class assigns it.
        /// </summary>
        private int _supportCenterId = -1;

        /// <summary>
        /// Backing field for Groups. It stays null until the getter builds an empty collection or
        /// the setter assigns one, and SetReadOnly only touches it when it is non-null.
        /// </summary>
        private GroupCollection _groups;

        /// <summary>
        /// The dashboard, alert and favorite-query backing fields follow the same null-until-needed
        /// rule as _groups. Because they are protected, derived types can reach them without going
        /// through the lazy getters.
        /// </summary>
        protected NewDashboardCollection dashboards;

        protected AlertCollection activeDashboardAlerts;

        protected QueryCollection favoriteQueries;

        /// <summary>
        /// Backing field for Roles. Unlike the collections, it gets no shared load span and
        /// SetReadOnly does not touch it.
        /// </summary>
        private AuthorizationRoles _roles;


        public override string Password
        {
            get { return base.Password; }
            set
            {
                // Null, empty or whitespace-only input is stored as an empty string without
                // hashing, so "   " becomes "" rather than the hash of three spaces.
                if (value == null || value == String.Empty || value.Trim().Length == 0)
                {
                    value = String.Empty;
                }
                else
                {
                    // Non-blank input is stored as the hex digest returned by
                    // HashPasswordForStoringInConfigFile with "md5". The getter returns that
                    // digest, so assigning the getter's value back would hash it a second time.
                    value = FormsAuthentication.HashPasswordForStoringInConfigFile(value, "md5");
                }

                base.Password = value;
            }
        }
        
        /// <summary>
        /// Gets Display Name
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Sets the DisplayName Load flag on every read, before the names are used.
                LoadSpan.DisplayName.Load = true;

                // Names are joined with one space only when both are non-empty. A set FirstName
                // with an empty LastName gives FirstName alone, and two empty names give an empty
                // string.
                if (FirstName.Length > 0 && LastName.Length > 0)
                {
                    return FirstName + " " + LastName;
                }
                else if (FirstName.Length > 0)
                {
                    return FirstName;
                }
                else if (LastName.Length > 0)
                {
                    return LastName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// gets and sets the Support center
        /// </summary>
        public int SupportCenterId
        {
            get { return _supportCenterId; }
            set { _supportCenterId = value; }
        }


        /// <summary>
        /// Gets and sets groups
        /// </summary>
        public GroupCollection Groups
        {
            get
            {
                // The fill runs only for an entity that is neither new nor loading, and only while
                // the Groups span is Unloaded. Once the state leaves Unloaded (the setter does
                // this during loading), later reads skip the fill.
                if (!IsLoading && !IsNew && LoadSpan.Groups.State == LoadSpanState.Unloaded)
                {
                    // LogLazyLoad runs only when Groups was not already requested through its Load
                    // flag. The flag is then set before Fill, so the log is not repeated on a
                    // later read.
                    if (!LoadSpan.Groups.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Groups.Load = true;
                    }
                    SupportRepresentativeService.Fill(this);
                }

                // When nothing supplied a collection, an empty one is created. Its own span is
                // merged into LoadSpan.Groups before the collection is pointed at that shared
                // span.
                if (_groups == null)
                {
                    _groups = new GroupCollection();
                    LoadSpan.Groups.Merge(_groups.LoadSpan);
                    _groups.LoadSpan = LoadSpan.Groups;
                    // Items are always read-only within the list, and the whole collection is
                    // locked as well when the entity is already read-only.
                    _groups.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        _groups.IsReadOnly = true;
                    }
                }
                return _groups;
            }
            set
            {
                VerifyIsEditable();

                GroupCollection collection = value;

                // During loading, the assignment counts as Loaded. Otherwise it is Dirty when the
                // span was Unloaded or the instance differs, and reassigning the instance already
                // held after a load leaves the state as it was.
                if (IsLoading)
                {
                    LoadSpan.Groups.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Groups.State == LoadSpanState.Unloaded || _groups != collection)
                {
                    LoadSpan.Groups.SetState(LoadSpanState.Dirty);
                }

                _groups = collection;
                if (_groups != null)
                {
                    // Merging is skipped when the collection already uses this span, as it does
                    // when a collection taken from this getter is set back.
                    if (_groups.LoadSpan != LoadSpan.Groups)
                    {
                        LoadSpan.Groups.Merge(_groups.LoadSpan);
                        _groups.LoadSpan = LoadSpan.Groups;
                    }
                    _groups.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        _groups.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Roles uses the same fill trigger as Groups. However, the fallback AuthorizationRoles
        /// gets no span link or read-only flag, and the setter marks the span Dirty on every
        /// assignment, with no IsLoading branch.
        /// </summary>
        public AuthorizationRoles Roles
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Roles.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Roles.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Roles.Load = true;
                    }

                    SupportRepresentativeService.Fill(this);
                }

                if (_roles == null)
                    _roles = new AuthorizationRoles();

                return _roles;
            }
            set
            {
                VerifyIsEditable();

                LoadSpan.Roles.SetState(LoadSpanState.Dirty);
                _roles = value;
            }
        }
        
        /// <summary>
        /// Repeats the Groups pattern against LoadSpan.Dashboards and the protected dashboards
        /// field. A change to the pattern has to be made in all four collection properties.
        /// </summary>
        public NewDashboardCollection Dashboards
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Dashboards.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.Dashboards.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Dashboards.Load = true;
                    }

                    SupportRepresentativeService.Fill(this);
                }

                if (dashboards == null)
                {
                    dashboards = new NewDashboardCollection();
                    LoadSpan.Dashboards.Merge(dashboards.LoadSpan);
                    dashboards.LoadSpan = LoadSpan.Dashboards;
                    dashboards.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        dashboards.IsReadOnly = true;
                    }
                }

                return dashboards;
            }
            set
            {
                VerifyIsEditable();

                NewDashboardCollection collection = value;
                if (IsLoading)
                {
                    LoadSpan.Dashboards.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Dashboards.State == LoadSpanState.Unloaded || dashboards != collection)
                {
                    LoadSpan.Dashboards.SetState(LoadSpanState.Dirty);
                }
                dashboards = collection;
                if (dashboards != null)
                {
                    if (dashboards.LoadSpan != LoadSpan.Dashboards)
                    {
                        LoadSpan.Dashboards.Merge(dashboards.LoadSpan);
                        dashboards.LoadSpan = LoadSpan.Dashboards;
                    }

                    dashboards.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        dashboards.IsReadOnly = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same lazy fill, span sharing and state rules as Groups, keyed on
        /// LoadSpan.ActiveDashboardAlerts.
        /// </summary>
        public AlertCollection ActiveDashboardAlerts
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ActiveDashboardAlerts.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ActiveDashboardAlerts.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.ActiveDashboardAlerts.Load = true;
                    }

                    SupportRepresentativeService.Fill(this);
                }

                if (activeDashboardAlerts == null)
                {
                    activeDashboardAlerts = new AlertCollection();
                    LoadSpan.ActiveDashboardAlerts.Merge(activeDashboardAlerts.LoadSpan);
                    activeDashboardAlerts.LoadSpan = LoadSpan.ActiveDashboardAlerts;
                    activeDashboardAlerts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        activeDashboardAlerts.IsReadOnly = true;
                    }
                }

                return activeDashboardAlerts;
            }
            set
            {
                VerifyIsEditable();

                AlertCollection collection = value;
                if (IsLoading)
                {
                    LoadSpan.ActiveDashboardAlerts.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.ActiveDashboardAlerts.State == LoadSpanState.Unloaded || activeDashboardAlerts != collection)
                {
                    LoadSpan.ActiveDashboardAlerts.SetState(LoadSpanState.Dirty);
                }
                activeDashboardAlerts = collection;
                if (activeDashboardAlerts != null)
                {
                    if (activeDashboardAlerts.LoadSpan != LoadSpan.ActiveDashboardAlerts)
                    {
                        LoadSpan.ActiveDashboardAlerts.Merge(activeDashboardAlerts.LoadSpan);
                        activeDashboardAlerts.LoadSpan = LoadSpan.ActiveDashboardAlerts;
                    }

                    activeDashboardAlerts.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        activeDashboardAlerts.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern again, keyed on LoadSpan.FavoriteQueries.
        /// </summary>
        public QueryCollection FavoriteQueries
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.FavoriteQueries.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.FavoriteQueries.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.FavoriteQueries.Load = true;
                    }

                    SupportRepresentativeService.Fill(this);
                }

                if (favoriteQueries == null)
                {
                    favoriteQueries = new QueryCollection();
                    LoadSpan.FavoriteQueries.Merge(favoriteQueries.LoadSpan);
                    favoriteQueries.LoadSpan = LoadSpan.FavoriteQueries;
                    favoriteQueries.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        favoriteQueries.IsReadOnly = true;
                    }
                }

                return favoriteQueries;
            }
            set
            {
                VerifyIsEditable();

                QueryCollection collection = value;
                if (IsLoading)
                {
                    LoadSpan.FavoriteQueries.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FavoriteQueries.State == LoadSpanState.Unloaded || favoriteQueries != collection)
                {
                    LoadSpan.FavoriteQueries.SetState(LoadSpanState.Dirty);
                }
                favoriteQueries = collection;
                if (favoriteQueries != null)
                {
                    if (favoriteQueries.LoadSpan != LoadSpan.FavoriteQueries)
                    {
                        LoadSpan.FavoriteQueries.Merge(favoriteQueries.LoadSpan);
                        favoriteQueries.LoadSpan = LoadSpan.FavoriteQueries;
                    }

                    favoriteQueries.IsListItemsReadOnly = true;
                    if (IsReadOnly)
                    {
                        favoriteQueries.IsReadOnly = true;
                    }
                }
            }
        }

        public WorldTimeZoneInfo TimeZone
        {
            get
            {
                // A non-empty TimeZoneKey is looked up in the globally configured time zone
                // collection. A null or empty key falls back to the server's local time zone.
                if (!String.IsNullOrEmpty(TimeZoneKey))
                {
                    return Data.Proxy.Config.SysConfig.Global.TimeZoneCollection[TimeZoneKey];
                }
                else
                {
                    return WorldTimeZone.LocalTimeZone;
                }
            }
        }

		#region constructors

		/// <summary>
		/// Passes identifier 0 and no load span to the base constructor, unlike the identifier
		/// overload, which supplies a span built with false.
		/// </summary>
		public SupportRepresentative() : base (0) {}

        public SupportRepresentative(int identifier) : base(identifier, new SupportRepresentativeLoadSpan(false)) { }

        /// <summary>
        /// Constructs through the base's identifier-only overload, then replaces the load span with
        /// one wrapped around the given approver span.
        /// </summary>
        public SupportRepresentative(int identifier, IApproverLoadSpan approverLoadSpan)
			: base(identifier)
		{
			this.SetLoadSpan(new SupportRepresentativeLoadSpan(approverLoadSpan));
		}

        public SupportRepresentative(int identifier, SupportRepresentativeLoadSpan supportRepresentativeLoadSpan)
			: base (identifier, supportRepresentativeLoadSpan) {}

		#endregion constructors

		/// <summary>
		/// Convert from an API object to a Support Rep object
		/// </summary>
		/// <param name="apiSupportRepresentative">Support representative API object</param>
		/// <returns>Support Rep entity</returns>
		public static explicit operator SupportRepresentative (Api.Entities.SupportRepresentative apiSupportRepresentative)
		{
			// Copies the scalar fields straight across, then turns each referenced object into a
			// stub that carries only its identifier. A missing reference, or an identifier of zero
			// or below, becomes null.
			SupportRepresentative supportRepresentative = new SupportRepresentative(apiSupportRepresentative.Identifier);
			supportRepresentative.FirstName = apiSupportRepresentative.FirstName;
			supportRepresentative.LastName = apiSupportRepresentative.LastName;
			supportRepresentative.EmailAddress = apiSupportRepresentative.EmailAddress;
			supportRepresentative.PagerAddress = apiSupportRepresentative.PagerAddress;
			supportRepresentative.IsAvailableForRouting = apiSupportRepresentative.IsAvailableForRouting;
			supportRepresentative.AllowApproverOverride = apiSupportRepresentative.AllowApproverOverride;
			supportRepresentative.Phone = apiSupportRepresentative.Phone;
			supportRepresentative.EnableMobileStyles = apiSupportRepresentative.EnableMobileStyles;
			supportRepresentative.MobileCustomFieldCount = apiSupportRepresentative.MobileCustomFieldCount;

			if (apiSupportRepresentative.Location != null
				&& apiSupportRepresentative.Location.Identifier > 0)
			{
				supportRepresentative.Location = new Location(apiSupportRepresentative.Location.Identifier);
			}
			else
			{
				supportRepresentative.Location = null;
			}

			if (apiSupportRepresentative.DefaultGroup != null
				&& apiSupportRepresentative.DefaultGroup.Identifier > 0)
			{
				supportRepresentative.DefaultGroup = new Group(apiSupportRepresentative.DefaultGroup.Identifier);
			}
			else
			{
				supportRepresentative.DefaultGroup = null;
			}

			if (apiSupportRepresentative.AvatarImage != null
				&& apiSupportRepresentative.AvatarImage.Identifier > 0)
			{
				supportRepresentative.AvatarImage = new UserAvatarImage(apiSupportRepresentative.AvatarImage.Identifier);
			}
			else
			{
				supportRepresentative.AvatarImage = null;
			}

			// Only a non-empty API group list is converted. Assigning null still goes through the
			// Groups setter, which marks the span Dirty unless the entity is loading, so a later
			// Groups read skips Fill and returns a new empty collection.
			if (apiSupportRepresentative.Groups != null
				&& apiSupportRepresentative.Groups.Count > 0)
			{
				supportRepresentative.Groups = GroupCollection.ConvertFromApiList(apiSupportRepresentative.Groups);
			}
			else
			{
				supportRepresentative.Groups = null;
			}

			return supportRepresentative;
		}

		/// <summary>
		/// Extends the base read-only switch to collections that already exist. Collections created
		/// later are locked by their getters, which check IsReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly ();
			if ( this._groups != null )
			{
				this._groups.IsReadOnly = true;
			}

			if(this.dashboards != null)
			{
				this.dashboards.IsReadOnly = true;
			}

			if ( this.activeDashboardAlerts != null )
			{
				this.activeDashboardAlerts.IsReadOnly = true;
			}

			if (this.favoriteQueries != null )
			{
				this.favoriteQueries.IsReadOnly = true;
			}
		}

		public override string ToString()
		{
			// A new entity is shown as "Unassigned" without touching the names.
			if (IsNew)
			{
				return "Unassigned";
			}

			// Sets the FirstName and LastName Load flags before reading them.
			LoadSpan.FirstName.Load = true;
			LoadSpan.LastName.Load = true;

			// An empty FirstName yields LastName alone. Otherwise a space always follows
			// FirstName, so an empty LastName leaves a trailing space, unlike DisplayName.
			if (FirstName != null && FirstName.Length == 0)
			{
				return LastName;
			}

			return this.FirstName + " " + this.LastName;
		}

		#region IApprover Members

		/// <summary>
		/// These explicit implementations expose this entity's LoadSpan, a fixed type label and the
		/// internal SetReadOnly to IApprover callers.
		/// </summary>
		IApproverLoadSpan IApprover.LoadSpan
		{
			get { return LoadSpan; }
		}

		string IApprover.DisplayType
		{
			get { return "Support Representative"; }
		}

		void IApprover.SetReadOnly()
		{
			SetReadOnly();
		}

		#endregion

		/// <summary>
		/// VendorInfo, OthersToNotifyTypeAndId and ContactInfo all yield "Identifier:8", for
		/// example "42:8" for identifier 42. They use the same 8 that TypeToNotify returns.
		/// </summary>
		public string VendorInfo
		{
			get { return string.Format("{0}:{1}", Identifier, 8); }
		}

		public string DisplayNameAndVendorType
		{
			get { return string.Format("{0} ({1})", DisplayName, "Rep"); }
		}

		public string CompanyName
		{
			get { return "Support Representative"; }
		}

		public int TypeToNotify
		{
			get { return 8; }
		}

		public string OthersToNotifyTypeAndId
		{
			get { return string.Format("{0}:{1}", Identifier, 8); }
		}

		public string RestrictorType
		{
			get { return "Support Representative"; }
		}

		/// <summary>
		/// Joins the identifier and RestrictorType, giving "42:Support Representative" for
		/// identifier 42.
		/// </summary>
		public string IdentifierAndType
		{
			get { return string.Format("{0}:{1}", Identifier, RestrictorType); }
		}

		public string ContactDisplayName
		{
			get { return DisplayName; }
		}

		public EntityTypes ContactEntityType
		{
			get { return EntityTypes.SupportRepresentative; }
		}

		public string ContactInfo
		{
			get { return string.Format("{0}:{1}", Identifier, 8); }
		}

		/// <summary>
		/// Always 0 for this type.
		/// </summary>
		public int CompanyIdentifier
		{
			get { return 0; }
		}
	}
}
