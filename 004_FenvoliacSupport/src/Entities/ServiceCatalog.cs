/*
 * A service catalog entity with two lazily loaded collections, groups with access and root service
 * entries, plus an explicit conversion from the web service shape. Each collection getter calls
 * ServiceCatalogService.Fill when needed. If the field is still null, it creates an empty
 * collection and binds it to the entity's span for that collection. Setters mark the span Loaded
 * while loading; otherwise they mark it Dirty if it was NotLoaded or the instance changed. Every
 * attached collection gets read-only list items, and it is made fully read-only when the entity
 * already is.
 */
using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Philosophy:  Don't pay for expensive operations you don't use.
    /// All database reads are deferred until the value is requested.  All 
    /// database writes are cached until Save is called so the logical Save operation
    /// can be a single database call.
    /// </summary>
    public class ServiceCatalog : ServiceCatalogBase, Entities.IGroupWithAccessMember
    {
        /// <summary>
        /// A plain serializable holder for title, work item type and number strings. The
        /// parameterless constructor leaves all three null.
        /// </summary>
        [Serializable]
        public class OrderResult
        {
            public string Title { get; set; }
            public string WorkItemType { get; set; }
            public string Number { get; set; }

            public OrderResult()
            {
            }

            public OrderResult( string title, string workItemType, string number )
            {
                Title = title;
                WorkItemType = workItemType;
                Number = number;
            }
	
        }


        #region Members...

        /// <summary>
        /// These back the overriding properties and stay null until they are assigned or first
        /// read.
        /// </summary>
        protected GroupCollection groupsWithAccess;
        protected ServiceCatalogEntryCollection rootServices;

        #endregion Members...

        #region Load state by LoadState...

        /// <summary>
        /// Overridden to potentially load the contents from the database depending
        /// on load options specified in constructor or property loader methods.
        /// </summary>
        public new GroupCollection GroupsWithAccess
        {
            get
            {
                // Fill runs only for an existing entity outside loading whose GroupsWithAccess
                // span is NotLoaded. Load is set true first, and the lazy load is logged only when
                // Load was false.
                if( IsLoading == false &&
                    IsNew == false &&
                    LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded )
                {
                    if( LoadSpan.GroupsWithAccess.Load == false )
                    {
                        LogLazyLoad();
                        LoadSpan.GroupsWithAccess.Load = true;
                    }

                    Services.ServiceCatalogService.Fill( this );
                }

                // If nothing was filled, an empty collection is made. Its own span state is merged
                // into the entity's span, then replaced by it, so entity and collection share one
                // span object.
                if( this.groupsWithAccess == null )
                {
                    this.groupsWithAccess = new GroupCollection();
                    this.LoadSpan.GroupsWithAccess.Merge( this.groupsWithAccess.LoadSpan );
                    this.groupsWithAccess.LoadSpan = this.LoadSpan.GroupsWithAccess;
                    // The list items are read-only even on an editable entity, while the list
                    // itself stays editable unless the entity is read-only.
                    this.groupsWithAccess.IsListItemsReadOnly = true;
                    if( IsReadOnly )
                    {
                        this.groupsWithAccess.IsReadOnly = true;
                    }
                }
                return this.groupsWithAccess;
            }
            // Example: with the span already Loaded, assigning the same instance again leaves the
            // state alone. Assigning a different instance, or any instance while the span is
            // NotLoaded, sets Dirty.
            set
            {
                VerifyIsEditable();

                GroupCollection internalValue = value;
                
                if( IsLoading )
                {
                    LoadSpan.GroupsWithAccess.SetState( LoadSpanState.Loaded );
                }
                else if( LoadSpan.GroupsWithAccess.State == LoadSpanState.NotLoaded ||
                         this.groupsWithAccess != internalValue )
                {
                    LoadSpan.GroupsWithAccess.SetState( LoadSpanState.Dirty );
                }

                this.groupsWithAccess = internalValue;

                // Null may be assigned. The span is then Dirty, so the next read skips Fill and
                // the getter builds a new empty collection.
                if( this.groupsWithAccess != null )
                {
                    // The merge and rebind happen only when the collection carries a different
                    // span, so a span is never merged into itself.
                    if( this.groupsWithAccess.LoadSpan != LoadSpan.GroupsWithAccess )
                    {
                        LoadSpan.GroupsWithAccess.Merge( this.groupsWithAccess.LoadSpan );
                        this.groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
                    }
                    this.groupsWithAccess.IsListItemsReadOnly = true;
                    if( IsReadOnly )
                    {
                        this.groupsWithAccess.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Overridden to potentially load the contents from the database depending
        /// on load options specified in constructor or property loader methods.
        /// </summary>
        public ServiceCatalogEntryCollection RootServices
        {
            get
            {
                // Fill runs only for an existing entity outside loading whose RootServices span is
                // NotLoaded. The lazy load is logged only when Load was false.
                if( IsLoading == false &&
                    IsNew == false &&
                    LoadSpan.RootServices.State == LoadSpanState.NotLoaded )
                {
                    if( LoadSpan.RootServices.Load == false )
                    {
                        LogLazyLoad();
                        LoadSpan.RootServices.Load = true;
                    }

                    Services.ServiceCatalogService.Fill( this );
                }

                // An empty entry collection is created and bound to the entity's span in the same
                // way as the groups collection.
                if( this.rootServices == null )
                {
                    this.rootServices = new ServiceCatalogEntryCollection();
                    this.LoadSpan.RootServices.Merge( this.rootServices.LoadSpan );
                    this.rootServices.LoadSpan = this.LoadSpan.RootServices;
                    this.rootServices.IsListItemsReadOnly = true;
                    if( IsReadOnly )
                    {
                        this.rootServices.IsReadOnly = true;
                    }
                }
                return this.rootServices;
            }
            set
            {
                VerifyIsEditable();

                ServiceCatalogEntryCollection internalValue = value;
                
                // The rules match the groups setter: Loaded while loading, and Dirty only when the
                // span was NotLoaded or the instance changed.
                if( IsLoading )
                {
                    LoadSpan.RootServices.SetState( LoadSpanState.Loaded );
                }
                else if( LoadSpan.RootServices.State == LoadSpanState.NotLoaded ||
                         this.rootServices != internalValue )
                {
                    LoadSpan.RootServices.SetState( LoadSpanState.Dirty );
                }

                this.rootServices = internalValue;

                if( this.rootServices != null )
                {
                    if( this.rootServices.LoadSpan != LoadSpan.RootServices )
                    {
                        LoadSpan.RootServices.Merge( this.rootServices.LoadSpan );
                        this.rootServices.LoadSpan = LoadSpan.RootServices;
                    }
                    this.rootServices.IsListItemsReadOnly = true;
                    if( IsReadOnly )
                    {
                        this.rootServices.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Constructor for new ServiceCatalog
        /// </summary>
        public ServiceCatalog()
            : base( 0 )
        {

        }

        /// <summary>
        /// Constructor for existing ServiceCatalog
        /// </summary>
        /// <param name="identifier"></param>
        public ServiceCatalog( int identifier )
            : base( identifier, new ServiceCatalogLoadSpan( false ) )
        {
        }

        /// <summary>
        /// Constructor for existing ServiceCatalog
        /// </summary>
        /// <param name="identifier"></param>
        public ServiceCatalog( int identifier, ServiceCatalogLoadSpan serviceCatalogLoadSpan )
            : base( identifier, serviceCatalogLoadSpan ) 
        {
        }

        /// <summary>
        /// The identifier constructor is used, so the result counts as an existing entity rather
        /// than a new one. A null source throws when Identifier is read.
        /// </summary>
        public static explicit operator ServiceCatalog( WebServices.Entities.ServiceCatalog webServiceServiceCatalog )
        {
            ServiceCatalog serviceCatalog = new ServiceCatalog( webServiceServiceCatalog.Identifier );
            serviceCatalog.Name = webServiceServiceCatalog.Name;
            serviceCatalog.Position = webServiceServiceCatalog.Position;
            // With a null or empty source list, RootServices is never set, so its span keeps
            // whatever state the identifier constructor gave it.
            if( webServiceServiceCatalog.RootServices != null && webServiceServiceCatalog.RootServices.Count > 0 )
            {
                serviceCatalog.RootServices = new Entities.Collections.ServiceCatalogEntryCollection();
                foreach( WebServices.Entities.ServiceCatalogEntry webServiceServiceCatalogEntry in webServiceServiceCatalog.RootServices )
                {
                    // Each entry goes through the entry type's own explicit conversion before it
                    // is added to the collection assigned above.
                    serviceCatalog.RootServices.Add( (ServiceCatalogEntry) webServiceServiceCatalogEntry );
                }
            }

            return serviceCatalog;
        }

        #endregion

        #region Support for Read Only

        /// <summary>
        /// This only calls the base. Collections check IsReadOnly when a getter or setter attaches
        /// them.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        /// <summary>
        /// Display Name
        /// </summary>
        public string DisplayName
        {
            get { return Name; }
        }
    }
}
