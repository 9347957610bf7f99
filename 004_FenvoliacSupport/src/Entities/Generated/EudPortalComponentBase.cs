/*
 * Holds one portal component's settings (a unique name, an EudID, two titles, three free-text
 * parameters, a component type and a work item query type) and tracks each field's load state
 * through an EudPortalComponentLoadSpan. Reading a field on a persisted entity outside a load
 * pass, while that field is NotLoaded, raises the field's Load flag and calls
 * EudPortalComponentService.Fill on the entity. Writing a field turns null strings into the empty
 * string, trims strings, and marks the field Loaded during a load pass, or Dirty when the value is
 * new or the field was never loaded. The span comes from the constructor, from LoadSpan's null
 * fallback, or from SetLoadSpan.
 */
using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{    
    /// <summary>
    /// EudPortalComponentBase is the base class for EudPortalComponent.
    /// </summary>
    public abstract class EudPortalComponentBase : EntityBase
    {
        #region Member Variables

        #region DataFields

        /// <summary>
        /// The backing UniqueName for this EudPortalComponent.
        /// </summary>
        protected string uniqueName = string.Empty;

        /// <summary>
        /// The backing EudID for this EudPortalComponent.
        /// </summary>
        protected int eudID;

        /// <summary>
        /// The backing Title for this EudPortalComponent.
        /// </summary>
        protected string title = string.Empty;

        /// <summary>
        /// The backing DetailPageTitle for this EudPortalComponent.
        /// </summary>
        protected string detailPageTitle = string.Empty;

        /// <summary>
        /// The backing Parameter1 for this EudPortalComponent.
        /// </summary>
        protected string parameter1 = string.Empty;

        /// <summary>
        /// The backing Parameter2 for this EudPortalComponent.
        /// </summary>
        protected string parameter2 = string.Empty;

        /// <summary>
        /// The backing Parameter3 for this EudPortalComponent.
        /// </summary>
        protected string parameter3 = string.Empty;

        /// <summary>
        /// The backing Type for this EudPortalComponent.
        /// </summary>
        protected EudPortalComponentType type = EudPortalComponentType.None;

        /// <summary>
        /// The backing WorkItemQueryType for this EudPortalComponent.
        /// </summary>
        protected WorkItemViewerQueryType workItemQueryType = WorkItemViewerQueryType.Null;

        #endregion

        /// <summary>
        /// The backing load span for this EudPortalComponent.
        /// </summary>
        private EudPortalComponentLoadSpan loadSpan = null;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new EudPortalComponentBase.
        /// </summary>
        public EudPortalComponentBase() : this(0) { }
        
        /// <summary>
        /// Creates a new EudPortalComponentBase with the given primary key.
        /// </summary>
        public EudPortalComponentBase(int identifier) : this(identifier, null) { }

        /// <summary>
        /// Creates a new EudPortalComponentBase with the given load span.
        /// </summary>
        public EudPortalComponentBase(int identifier, EudPortalComponentLoadSpan eudPortalComponentLoadSpan) : base(identifier) 
        {
            // Without a caller span, every field starts from a span built with false, matching the
            // fallback in LoadSpan.
            if (eudPortalComponentLoadSpan == null)
            {
                this.loadSpan = new EudPortalComponentLoadSpan(false);
            }
            else
            {
                // The stored span is a new one built from the caller's, which differs from
                // SetLoadSpan, where the caller's reference itself is kept.
                this.loadSpan = new EudPortalComponentLoadSpan(eudPortalComponentLoadSpan);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The LoadSpan for this EudPortalComponent
        /// </summary>
        public EudPortalComponentLoadSpan LoadSpan
        {
            get
            {
                // Recreating the default span when the field is null lets every property below
                // dereference LoadSpan without a check.
                if (loadSpan == null)
                {
                    this.loadSpan = new EudPortalComponentLoadSpan(false);
                }

                return loadSpan;
            }
        }




        #region UniqueName

        /// <summary>
        /// The current UniqueName for this EudPortalComponent.
        /// </summary>
        public virtual string UniqueName
        {
            get
            {
                 // Loads only for a persisted entity that is not already being filled, and only
                 // while UniqueName is NotLoaded; a new entity returns the backing field, which
                 // starts as the empty string.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.UniqueName.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.UniqueName.Load) 
                    {
                        // The first read of an unflagged field logs the lazy load and raises its
                        // Load flag before Fill runs; the private field is non-null here because
                        // the LoadSpan property was read in the condition.
                        LogLazyLoad();
                        this.loadSpan.UniqueName.Load = true;
                    }

                    // The cast requires the runtime type to be EudPortalComponent; whatever Fill
                    // leaves in the backing field is what the getter returns.
                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return uniqueName;
            }
            set
            {
                // Runs before the value or any load state is changed.
                VerifyIsEditable();

                // Null becomes the empty string and other input is trimmed, so " news " is stored
                // and compared as "news".
                string newUniqueName = value == null ? string.Empty : value.Trim();

                // Values set during a load pass are the stored ones, so the field is marked
                // Loaded, not Dirty.
                if (this.IsLoading)
                {
                    this.LoadSpan.UniqueName.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.UniqueName.State == LoadSpanState.NotLoaded || this.uniqueName != newUniqueName)
                {
                    // A never-loaded field becomes Dirty even when the value matches; a Loaded
                    // field holding "news" stays Loaded when set to "news " because trimming makes
                    // the two equal.
                    this.LoadSpan.UniqueName.SetState(LoadSpanState.Dirty);
                }

                // The trimmed value is stored in every branch.
                this.uniqueName = newUniqueName;
            }
        }

        #endregion


        #region EudID

        /// <summary>
        /// The current EudID for this EudPortalComponent.
        /// </summary>
        public virtual int EudID
        {
            get
            {
                 // Same lazy-load rule as UniqueName, using EudID's own state and Load flag; a new
                 // entity returns 0.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.EudID.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.EudID.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.EudID.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return eudID;
            }
            set
            {
                VerifyIsEditable();

                int newEudID = value;

                if (this.IsLoading)
                {
                    this.LoadSpan.EudID.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.EudID.State == LoadSpanState.NotLoaded || this.eudID != newEudID)
                {
                    // Example: with EudID Loaded as 12, setting 12 keeps it Loaded and setting 15
                    // makes it Dirty.
                    this.LoadSpan.EudID.SetState(LoadSpanState.Dirty);
                }

                this.eudID = newEudID;
            }
        }

        #endregion


        #region Title

        /// <summary>
        /// The current Title for this EudPortalComponent.
        /// </summary>
        public virtual string Title
        {
            get
            {
                 // A read repeats the Fill call for as long as Title's state stays NotLoaded.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.Title.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.Title.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.Title.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return title;
            }
            set
            {
                VerifyIsEditable();

                // Same null and trim handling as UniqueName, so a title made only of spaces is
                // stored trimmed to nothing.
                string newTitle = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.Title.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Title.State == LoadSpanState.NotLoaded || this.title != newTitle)
                {
                    // The trimmed texts are compared with ordinal string inequality, so a change
                    // of case alone, such as "Home" to "home", counts as a change.
                    this.LoadSpan.Title.SetState(LoadSpanState.Dirty);
                }

                this.title = newTitle;
            }
        }

        #endregion


        #region DetailPageTitle

        /// <summary>
        /// The current DetailPageTitle for this EudPortalComponent.
        /// </summary>
        public virtual string DetailPageTitle
        {
            get
            {
                 // Lazy loading is decided per field: DetailPageTitle is checked against its own
                 // state, not Title's.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.DetailPageTitle.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.DetailPageTitle.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.DetailPageTitle.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return detailPageTitle;
            }
            set
            {
                VerifyIsEditable();

                // Null input is stored as the empty string, so a value set through this property
                // is never null.
                string newDetailPageTitle = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.DetailPageTitle.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.DetailPageTitle.State == LoadSpanState.NotLoaded || this.detailPageTitle != newDetailPageTitle)
                {
                    this.LoadSpan.DetailPageTitle.SetState(LoadSpanState.Dirty);
                }

                this.detailPageTitle = newDetailPageTitle;
            }
        }

        #endregion


        #region Parameter_1

        /// <summary>
        /// The current Parameter1 for this EudPortalComponent.
        /// </summary>
        public virtual string Parameter_1
        {
            get
            {
                 // Parameter_1 is backed by the field parameter1; the property and field names
                 // differ by the underscore.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.Parameter_1.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.Parameter_1.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.Parameter_1.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return parameter1;
            }
            set
            {
                VerifyIsEditable();

                // Same trimming as the other string fields: setting "  a=1 " stores "a=1".
                string newParameter1 = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.Parameter_1.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Parameter_1.State == LoadSpanState.NotLoaded || this.parameter1 != newParameter1)
                {
                    this.LoadSpan.Parameter_1.SetState(LoadSpanState.Dirty);
                }

                this.parameter1 = newParameter1;
            }
        }

        #endregion


        #region Parameter_2

        /// <summary>
        /// The current Parameter2 for this EudPortalComponent.
        /// </summary>
        public virtual string Parameter_2
        {
            get
            {
                 // Parameter_2 reads and loads like Parameter_1, but through its own state entry
                 // in the span.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.Parameter_2.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.Parameter_2.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.Parameter_2.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return parameter2;
            }
            set
            {
                VerifyIsEditable();

                string newParameter2 = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.Parameter_2.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Parameter_2.State == LoadSpanState.NotLoaded || this.parameter2 != newParameter2)
                {
                    this.LoadSpan.Parameter_2.SetState(LoadSpanState.Dirty);
                }

                this.parameter2 = newParameter2;
            }
        }

        #endregion


        #region Parameter_3

        /// <summary>
        /// The current Parameter3 for this EudPortalComponent.
        /// </summary>
        public virtual string Parameter_3
        {
            get
            {
                 // Each of the three parameters has its own state entry, so reading one does not
                 // change the state checked by the others.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.Parameter_3.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.Parameter_3.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.Parameter_3.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return parameter3;
            }
            set
            {
                VerifyIsEditable();

                string newParameter3 = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.Parameter_3.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Parameter_3.State == LoadSpanState.NotLoaded || this.parameter3 != newParameter3)
                {
                    this.LoadSpan.Parameter_3.SetState(LoadSpanState.Dirty);
                }

                this.parameter3 = newParameter3;
            }
        }

        #endregion


        #region Type

        /// <summary>
        /// The current Type for this EudPortalComponent.
        /// </summary>
        public virtual EudPortalComponentType Type
        {
            get
            {
                 // Before any load, a new entity reports the field initializer's
                 // EudPortalComponentType.None.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.Type.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.Type.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.Type.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return type;
            }
            set
            {
                VerifyIsEditable();

                // Enum values are stored as given, without the null or trim handling used for the
                // strings.
                EudPortalComponentType newType = value;

                if (this.IsLoading)
                {
                    this.LoadSpan.Type.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Type.State == LoadSpanState.NotLoaded || this.type != newType)
                {
                    // Assigning the same enum member to a Loaded field leaves it Loaded; a
                    // different member makes it Dirty.
                    this.LoadSpan.Type.SetState(LoadSpanState.Dirty);
                }

                this.type = newType;
            }
        }

        #endregion


        #region WorkItemQueryType

        /// <summary>
        /// The current WorkItemQueryType for this EudPortalComponent.
        /// </summary>
        public virtual WorkItemViewerQueryType WorkItemQueryType
        {
            get
            {
                 // A new entity reports WorkItemViewerQueryType.Null, which the field initializer
                 // builds from -1 through the implicit int conversion.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.WorkItemQueryType.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.WorkItemQueryType.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.WorkItemQueryType.Load = true;
                    }

                    Services.EudPortalComponentService.Fill((EudPortalComponent)this);
                 }

                 return workItemQueryType;
            }
            set
            {
                VerifyIsEditable();

                // The struct is taken as is; its code was already checked when it was built from
                // an int.
                WorkItemViewerQueryType newWorkItemQueryType = value;

                if (this.IsLoading)
                {
                    this.LoadSpan.WorkItemQueryType.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.WorkItemQueryType.State == LoadSpanState.NotLoaded || this.workItemQueryType != newWorkItemQueryType)
                {
                    // The != used here is the struct's overload and compares codes: replacing Null
                    // (-1) with Incidents (3) on a Loaded field marks it Dirty, while assigning
                    // Null again leaves it Loaded.
                    this.LoadSpan.WorkItemQueryType.SetState(LoadSpanState.Dirty);
                }

                this.workItemQueryType = newWorkItemQueryType;
            }
        }

        #endregion


        #endregion

        #region Methods
        
        #region Internal Methods

        /// <summary>
        /// Sets the load span of the current EudPortalComponent.
        /// </summary>
        internal void SetLoadSpan(EudPortalComponentLoadSpan loadSpan)
        {
            // Null is rejected, so this method never drops back to the default span that LoadSpan
            // would build.
            if(loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            // The caller's span is kept by reference, so its per-field states, including any
            // Loaded and Dirty marks, govern the next property access.
            this.loadSpan = loadSpan;
        }
        
        #endregion

        #region Helpers

        /// <summary>
        /// Adds nothing to EntityBase's read-only handling.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
        }
        #endregion
        #endregion
    }
}
