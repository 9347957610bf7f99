/*
 * Represents a dashboard with three lazily loaded collections: groups with access, support
 * representatives with access, and portal components. Each collection getter first asks
 * NewDashboardService to fill the entity when the dashboard is stored, not mid-fill, and the
 * matching span is Unloaded; it then creates an empty collection if none arrived. Each collection
 * is tied to the matching child of the dashboard's load span by merging its own span in and then
 * sharing that one object. Its items are locked, and the collection itself is locked too once the
 * dashboard is read-only. The count properties and IsShared read through these getters, so they
 * can trigger loads.
 */
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class NewDashboard : Generated.NewDashboardBase, IGroupWithAccessMember, ISupportRepresentativeWithAccessMember
    {
        #region Fields

        /// <summary>
        /// The collection fields stay null until a getter or setter fills them, and SetReadOnly
        /// skips any that are still null.
        /// </summary>
        protected Fenvolia.cSupport.Entities.Collections.GroupCollection groupsWithAccess;
        protected Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection supportRepresentativesWithAccess;
        protected Fenvolia.cSupport.Entities.Collections.PortalComponentCollection portalComponents;
        /// <summary>
        /// Backing field for Position. It is not tracked by the load span, so changing it marks
        /// nothing dirty.
        /// </summary>
        private int _position;

        #endregion Fields

        #region Properties

        public Fenvolia.cSupport.Entities.Collections.GroupCollection GroupsWithAccess
        {
            get
            {
                
                // Lazy-load guard: it is skipped during a fill, for a new dashboard, and whenever
                // the span is already Loaded or Dirty. In those cases the service is not called.
                if (!this.IsLoading &&
                    ! this.IsNew &&
                    this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded)
                {
                    // The Load flag is raised here only when it was not already set, so only loads
                    // that were not requested up front get logged.
                    if (! this.LoadSpan.GroupsWithAccess.Load)
                    {
                        LogLazyLoad();
                        this.LoadSpan.GroupsWithAccess.Load = true;
                    }
                    Fenvolia.cSupport.Services.NewDashboardService.Fill(this);
                }
                
                
                // When nothing was filled, an empty collection is created. Its own span is merged
                // into the dashboard's child span first and only then replaced by it, so the new
                // collection's settings are kept and both sides end up holding one span object.
                if (this.groupsWithAccess == null)
                {
                    this.groupsWithAccess = new GroupCollection();
                    this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
                    this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
                    // Items are always read-only. The collection itself is read-only only when the
                    // dashboard already is, which covers collections created after SetReadOnly has
                    // run.
                    this.groupsWithAccess.IsListItemsReadOnly = true;if (this.IsReadOnly)
                        groupsWithAccess.IsReadOnly = true;
                }
                return this.groupsWithAccess;
            }
            set
            {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Collections.GroupCollection __value = value;
                // During a fill the span becomes Loaded. Otherwise it becomes Dirty when it was
                // never loaded or when a different instance is assigned, so assigning the same
                // collection back to a loaded list leaves it Loaded.
                if (this.IsLoading)
                    this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded || this.groupsWithAccess != __value)
                    this.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
                this.groupsWithAccess = __value;
                
                // A null value is stored as is and not attached. The getter later replaces it with
                // a fresh empty collection; because the span is no longer Unloaded, no fill
                // happens first.
                if (this.groupsWithAccess != null)
                {
                    // Only a collection carrying a span of its own is reattached. The merge must
                    // come first, because once the collection's LoadSpan is replaced its previous
                    // settings can no longer be reached through it.
                    if (! ReferenceEquals(this.groupsWithAccess.LoadSpan,this.LoadSpan.GroupsWithAccess))
                    {
                        this.LoadSpan.GroupsWithAccess.Merge(this.groupsWithAccess.LoadSpan);
                        this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
                    }
                    this.groupsWithAccess.IsListItemsReadOnly = true;
                    if (this.IsReadOnly)
                        groupsWithAccess.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only rules as GroupsWithAccess, applied
        /// to the representatives list.
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection SupportRepresentativesWithAccess
        {
            get
            {
                
                if (!this.IsLoading &&
                    ! this.IsNew &&
                    this.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Unloaded)
                {
                    if (! this.LoadSpan.SupportRepresentativesWithAccess.Load)
                    {
                        LogLazyLoad();
                        this.LoadSpan.SupportRepresentativesWithAccess.Load = true;
                    }
                    Fenvolia.cSupport.Services.NewDashboardService.Fill(this);
                }
                
                
                if (this.supportRepresentativesWithAccess == null)
                {
                    this.supportRepresentativesWithAccess = new SupportRepresentativeCollection();
                    this.LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativesWithAccess.LoadSpan);
                    this.supportRepresentativesWithAccess.LoadSpan = this.LoadSpan.SupportRepresentativesWithAccess;
                    this.supportRepresentativesWithAccess.IsListItemsReadOnly = true;if (this.IsReadOnly)
                        supportRepresentativesWithAccess.IsReadOnly = true;
                }
                return this.supportRepresentativesWithAccess;
            }
            set
            {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection __value = value;
                // Same state rule as the groups setter: Loaded during a fill, otherwise Dirty on
                // the first assignment or when a new instance replaces the current one.
                if (this.IsLoading)
                    this.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.SupportRepresentativesWithAccess.State == LoadSpanState.Unloaded || this.supportRepresentativesWithAccess != __value)
                    this.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);
                this.supportRepresentativesWithAccess = __value;
                
                if (this.supportRepresentativesWithAccess != null)
                {
                    if (! ReferenceEquals(this.supportRepresentativesWithAccess.LoadSpan,this.LoadSpan.SupportRepresentativesWithAccess))
                    {
                        this.LoadSpan.SupportRepresentativesWithAccess.Merge(this.supportRepresentativesWithAccess.LoadSpan);
                        this.supportRepresentativesWithAccess.LoadSpan = this.LoadSpan.SupportRepresentativesWithAccess;
                    }
                    this.supportRepresentativesWithAccess.IsListItemsReadOnly = true;
                    if (this.IsReadOnly)
                        supportRepresentativesWithAccess.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Uses the same lazy-load, span-sharing and read-only rules as GroupsWithAccess, applied
        /// to the portal components.
        /// </summary>
        public Fenvolia.cSupport.Entities.Collections.PortalComponentCollection PortalComponents
        {
            get
            {
                
                if (!this.IsLoading &&
                    ! this.IsNew &&
                    this.LoadSpan.PortalComponents.State == LoadSpanState.Unloaded)
                {
                    if (! this.LoadSpan.PortalComponents.Load)
                    {
                        LogLazyLoad();
                        this.LoadSpan.PortalComponents.Load = true;
                    }
                    Fenvolia.cSupport.Services.NewDashboardService.Fill(this);
                }
                
                
                if (this.portalComponents == null)
                {
                    this.portalComponents = new PortalComponentCollection();
                    this.LoadSpan.PortalComponents.Merge(this.portalComponents.LoadSpan);
                    this.portalComponents.LoadSpan = this.LoadSpan.PortalComponents;
                    this.portalComponents.IsListItemsReadOnly = true;if (this.IsReadOnly)
                        portalComponents.IsReadOnly = true;
                }
                return this.portalComponents;
            }
            set
            {
                VerifyIsEditable();
                Fenvolia.cSupport.Entities.Collections.PortalComponentCollection __value = value;
                // Replacing a loaded component list with a different instance, even an empty one,
                // marks the span Dirty.
                if (this.IsLoading)
                    this.LoadSpan.PortalComponents.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.PortalComponents.State == LoadSpanState.Unloaded || this.portalComponents != __value)
                    this.LoadSpan.PortalComponents.SetState(LoadSpanState.Dirty);
                this.portalComponents = __value;
                
                if (this.portalComponents != null)
                {
                    if (! ReferenceEquals(this.portalComponents.LoadSpan,this.LoadSpan.PortalComponents))
                    {
                        this.LoadSpan.PortalComponents.Merge(this.portalComponents.LoadSpan);
                        this.portalComponents.LoadSpan = this.LoadSpan.PortalComponents;
                    }
                    this.portalComponents.IsListItemsReadOnly = true;
                    if (this.IsReadOnly)
                        portalComponents.IsReadOnly = true;
                }
            }
        }
        
        public int ComponentCount
        {
            get
            {
                // Counts through PortalComponents, so on a stored dashboard whose components are
                // unloaded, reading this count triggers a fill.
                return this.PortalComponents.Count;
            }
            
        }
        
        /// <summary>
        /// Get Support Representative with access count
        /// </summary>
        public int RepAccessCount
        {
            get
            {
                // Like ComponentCount, reading this count can trigger the lazy load of the
                // representative list.
                return this.SupportRepresentativesWithAccess.Count;
            }
        }

        /// <summary>
        /// Get Group with access count
        /// </summary>
        public int GroupAccessCount
        {
            get
            {
                return this.GroupsWithAccess.Count;
            }
        }

        /// <summary>
        /// This is true if the dashboard is shared with others
        /// Either set to a team dashboard or shared to specific reps or groups
        /// </summary>
        public bool IsShared
        {
            get
            {
                // Evaluates left to right and stops at the first true. A team dashboard returns
                // true without loading either access list. Otherwise representatives are counted
                // before groups: with no team flag, 0 reps and 2 groups, both lists are loaded and
                // the result is true.
                return this.TeamDashboard || this.RepAccessCount > 0 || this.GroupAccessCount > 0;
            }
        }

        /// <summary>
        /// Identifier of the author
        /// </summary>
        public int AuthorIdentifier
        {
            get
            {
                return Author.Identifier;
            }
        }

        #endregion Properties

        #region Constructors

        public NewDashboard() : base(0) { }
        public NewDashboard(int identifier) : base(identifier, new NewDashboardLoadSpan(false)) { }
        public NewDashboard(int identifier, NewDashboardLoadSpan newDashboardLoadSpan) : base(identifier, newDashboardLoadSpan) { }

        #endregion Constructors

        #region Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            
			// Flags only the collections that already exist. Collections built later become
			// read-only through the IsReadOnly check in their getters and setters.
			if (this.groupsWithAccess != null)
				this.groupsWithAccess.IsReadOnly = true;
			if (this.supportRepresentativesWithAccess != null)
				this.supportRepresentativesWithAccess.IsReadOnly = true;
			if (this.portalComponents != null)
				this.portalComponents.IsReadOnly = true;
		}

        public override string ToString()
        {
            return Name;
        }

        public string DisplayName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// A plain in-memory value: the setter has no editability check and no span tracking, so
        /// Position can change even on a read-only dashboard.
        /// </summary>
        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }
        #endregion Methods

    }
}
