/*
 * Holds a saved search entity: a name, a default sort property and direction, a filter XML string,
 * an entity type and an owning SupportRepresentative. Getters call MobileSearchService.Fill when
 * the entity is persisted, not loading, and the property's span state is None. Setters check
 * editability, trim strings, and mark the property Loaded while loading or Dirty on a first or
 * changed write. Owner ties the nested representative to this entity's span: the representative's
 * span is merged into LoadSpan.Owner, the representative then uses that same object, and it is set
 * read-only. SetReadOnly on the search cascades to the owner.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    #region MobileSearchBase class

    /// <summary>
    /// Represents the entity type <see cref="MobileSearch"/>.
    /// </summary>
    public abstract class MobileSearchBase : EntityBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new <b>MobileSearch</b> instance.
        /// </summary>
        public MobileSearchBase() : this(0) {}

        /// <summary>
        /// Creates a new <b>MobileSearch</b> instance.
        /// </summary>
        public MobileSearchBase(int identifier) : this(identifier, null) {}

        #endregion

        #region Constructors (optional code infrastructure)

        /// <summary>
        /// Creates a new <b>MobileSearch</b> instance.
        /// </summary>
        public MobileSearchBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan mobileSearchLoadSpan) : base(identifier)
        {
            // Null gives a default span built with false; otherwise a new MobileSearchLoadSpan is
            // built from the one passed, so the caller's object is not stored.
            if(mobileSearchLoadSpan == null)
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan(false);
            }
            else
            {
                this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan(mobileSearchLoadSpan);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the load span object for this instance.
        /// </summary>
        /// <remarks>
        /// Use the load span object to control what properties in 
        /// this object will be lazily loaded at runtime. Lazy 
        /// loading is deactivated once an entity instance enters 
        /// read only state.
        /// </remarks>
        public Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan LoadSpan
        {
            get
            {
                // Builds a default span if none exists, so every accessor can use LoadSpan
                // directly.
                if(this.loadSpan == null)
                {
                    this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string Name
        {
            get
            {
                // Only an entity that is not new, read outside loading, with Name still in state
                // None, triggers a fill.
                if(IsLoading == false && IsNew == false && LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.Name.Load == false)
                    {
                        // The lazy load is logged only when Name was not already requested in the
                        // span.
                        LogLazyLoad();
                        this.loadSpan.Name.Load = true;
                    }
                    // The runtime object must be a MobileSearch, otherwise the cast throws
                    // InvalidCastException.
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                return this.name;
            }
            set
            {
                base.VerifyIsEditable();
                // Null and whitespace-only names both become string.Empty.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.name != trimmedValue)
                {
                    // A first write or a changed trimmed value marks Name Dirty; re-setting an
                    // equal value after a load leaves it Loaded.
                    LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.name = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the DefaultSortPropertyName.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string DefaultSortPropertyName
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.DefaultSortPropertyName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.DefaultSortPropertyName.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.DefaultSortPropertyName.Load = true;
                    }
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                return this.defaultSortPropertyName;
            }
            set
            {
                base.VerifyIsEditable();
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.DefaultSortPropertyName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.DefaultSortPropertyName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.defaultSortPropertyName != trimmedValue)
                {
                    LoadSpan.DefaultSortPropertyName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.defaultSortPropertyName = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the SortAscending.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual bool SortAscending
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.SortAscending.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.SortAscending.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.SortAscending.Load = true;
                    }
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                return this.sortAscending;
            }
            set
            {
                base.VerifyIsEditable();
                // The bool is stored as given; nothing is normalized for value types.
                bool trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.SortAscending.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.SortAscending.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.sortAscending != trimmedValue)
                {
                    LoadSpan.SortAscending.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.sortAscending = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the SearchFiltersXml.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual string SearchFiltersXml
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.SearchFiltersXml.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.SearchFiltersXml.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.SearchFiltersXml.Load = true;
                    }
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                return this.searchFiltersXml;
            }
            set
            {
                base.VerifyIsEditable();
                // Only surrounding whitespace is removed; the XML body is not parsed or validated
                // here.
                string trimmedValue = value == null ? string.Empty : value.Trim();
                if(IsLoading)
                {
                    LoadSpan.SearchFiltersXml.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.SearchFiltersXml.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.searchFiltersXml != trimmedValue)
                {
                    LoadSpan.SearchFiltersXml.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.searchFiltersXml = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the EntityType.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        public virtual Fenvolia.cSupport.Entities.EntityTypes EntityType
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.EntityType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.EntityType.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.EntityType.Load = true;
                    }
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                return this.entityType;
            }
            set
            {
                base.VerifyIsEditable();
                // Enum values are stored unchecked, so an integer cast to EntityTypes that matches
                // no named member is accepted as well.
                Fenvolia.cSupport.Entities.EntityTypes trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.EntityType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.EntityType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.entityType != trimmedValue)
                {
                    LoadSpan.EntityType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.entityType = trimmedValue;
            }
        }

        /// <summary>
        /// Gets or sets the Owner.
        /// </summary>
        /// <exception cref="NeedsEditException">Occurs when this instance is not editable while setting this value.</exception>
        /// <exception cref="InvalidLoadSpanException">Occurs when mixing entities from incompatible load spans.</exception>
        public virtual Fenvolia.cSupport.Entities.SupportRepresentative Owner
        {
            get
            {
                if(IsLoading == false && IsNew == false && LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None)
                {
                    if(LoadSpan.Owner.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Owner.Load = true;
                    }
                    Fenvolia.cSupport.Services.MobileSearchService.Fill((Fenvolia.cSupport.Entities.MobileSearch)this);
                }
                // Even after a fill, a null owner is replaced by a new SupportRepresentative, so
                // this getter never returns null. The new object gets the shared Owner span entry
                // and is made read-only.
                if(this.owner == null)
                {
                    this.owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    // Merge is called with the new owner's own span first, then SetLoadSpan makes
                    // the owner use LoadSpan.Owner itself, so this search and its owner share one
                    // span object for the owner's properties.
                    LoadSpan.Owner.Merge(this.owner.LoadSpan);
                    this.owner.SetLoadSpan(LoadSpan.Owner);
                    this.owner.SetReadOnly();
                }
                return this.owner;
            }
            set
            {
                base.VerifyIsEditable();
                // Null is accepted and stored; on the next read the getter then supplies a new
                // read-only owner.
                Fenvolia.cSupport.Entities.SupportRepresentative trimmedValue = value;
                if(IsLoading)
                {
                    LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if(LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None || this.owner != trimmedValue)
                {
                    // The owner is compared with !=; assigning a different owner, or null over an
                    // existing one, marks Owner Dirty.
                    LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }
                this.owner = trimmedValue;
                if(this.owner != null)
                {
                    // The merge and span swap are skipped when the owner already uses
                    // LoadSpan.Owner, for example when the same object is assigned twice. Merge
                    // therefore runs only for an owner that arrives with a different span.
                    if(this.owner.LoadSpan != LoadSpan.Owner)
                    {
                        LoadSpan.Owner.Merge(this.owner.LoadSpan);
                        this.owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    // Every non-null owner assigned here is switched to read-only, and this
                    // affects all holders of that same object.
                    this.owner.SetReadOnly();
                }
            }
        }

        #endregion

        #region SetLoadSpan method (optional code infrastructure)

        /// <summary>
        /// Stores the caller's span object itself; null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan loadSpan)
        {
            if(loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        #endregion

        #region SetReadOnly method

        internal override void SetReadOnly()
        {
            // The base runs first, then the call cascades to the owner if one is held; a null
            // owner stays null here rather than being created.
            base.SetReadOnly();
            if(this.owner != null)
            {
                this.owner.SetReadOnly();
            }
        }

        #endregion

        #region Class members (optional code infrastructure)

        protected bool sortAscending = false;
        /// <summary>
        /// default(EntityTypes) is the enum's zero value, which a new entity reports until a type
        /// is set.
        /// </summary>
        protected Fenvolia.cSupport.Entities.EntityTypes entityType = default(Fenvolia.cSupport.Entities.EntityTypes);
        /// <summary>
        /// This field has no initializer and stays null until it is loaded or assigned, which is
        /// why the Owner getter creates an owner on demand.
        /// </summary>
        protected SupportRepresentative owner;
        protected string name = string.Empty;
        protected string defaultSortPropertyName = string.Empty;
        protected string searchFiltersXml = string.Empty;
        /// <summary>
        /// Private, and written only by the constructor, SetLoadSpan and the LoadSpan getter; other
        /// code reaches it through the LoadSpan property.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.MobileSearchLoadSpan loadSpan;

        #endregion
    }

    #endregion
}
