/*
 * Holds one home page layout preference (an EudID, a CustomerID and a trimmed layout string) and
 * tracks a load state for each field through an EudHomePageLayoutPreferenceLoadSpan. A getter on a
 * persisted entity outside a load pass, whose field is still NotLoaded, raises that field's Load
 * flag and calls EudHomePageLayoutPreferenceService.Fill on the entity before returning the
 * backing value. A setter marks its field Loaded during a load pass, or Dirty when the field was
 * never loaded or the value changes. The span is built in the constructor, rebuilt by LoadSpan if
 * it is null, and can be replaced with SetLoadSpan.
 */
using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{    
    /// <summary>
    /// EudHomePageLayoutPreferenceBase is the base class for EudHomePageLayoutPreference.
    /// </summary>
    public abstract class EudHomePageLayoutPreferenceBase : EntityBase
    {
        #region Member Variables

        #region DataFields

        /// <summary>
        /// The backing EudID for this EudHomePageLayoutPreference.
        /// </summary>
        protected int eudID;

        /// <summary>
        /// The backing CustomerID for this EudHomePageLayoutPreference.
        /// </summary>
        protected int customerID;

        /// <summary>
        /// The backing HomePageLayout for this EudHomePageLayoutPreference.
        /// </summary>
        protected string homePageLayout = string.Empty;

        #endregion

        /// <summary>
        /// The backing load span for this EudHomePageLayoutPreference.
        /// </summary>
        private EudHomePageLayoutPreferenceLoadSpan loadSpan = null;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new EudHomePageLayoutPreferenceBase.
        /// </summary>
        public EudHomePageLayoutPreferenceBase() : this(0) { }
        
        /// <summary>
        /// Creates a new EudHomePageLayoutPreferenceBase with the given primary key.
        /// </summary>
        public EudHomePageLayoutPreferenceBase(int identifier) : this(identifier, null) { }

        /// <summary>
        /// Creates a new EudHomePageLayoutPreferenceBase with the given load span.
        /// </summary>
        public EudHomePageLayoutPreferenceBase(int identifier, EudHomePageLayoutPreferenceLoadSpan eudHomePageLayoutPreferenceLoadSpan) : base(identifier) 
        {
            // With no span given, every field starts from a span built with false, the same
            // default that LoadSpan falls back to.
            if (eudHomePageLayoutPreferenceLoadSpan == null)
            {
                this.loadSpan = new EudHomePageLayoutPreferenceLoadSpan(false);
            }
            else
            {
                // A new span is built from the caller's span rather than keeping it, unlike
                // SetLoadSpan, which stores the exact reference passed in.
                this.loadSpan = new EudHomePageLayoutPreferenceLoadSpan(eudHomePageLayoutPreferenceLoadSpan);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The LoadSpan for this EudHomePageLayoutPreference
        /// </summary>
        public EudHomePageLayoutPreferenceLoadSpan LoadSpan
        {
            get
            {
                // Rebuilding a null span here lets the getters and setters below dereference
                // LoadSpan without their own null checks.
                if (loadSpan == null)
                {
                    this.loadSpan = new EudHomePageLayoutPreferenceLoadSpan(false);
                }

                return loadSpan;
            }
        }




        #region EudID

        /// <summary>
        /// The current EudID for this EudHomePageLayoutPreference.
        /// </summary>
        public virtual int EudID
        {
            get
            {
                 // Loading happens only for a persisted entity that is not already being filled
                 // and only while this field is NotLoaded; a new entity just returns the backing
                 // field, which is 0 until set.
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.EudID.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.EudID.Load) 
                    {
                        // The lazy load is logged only on the first read of an unflagged field,
                        // and the flag is raised before Fill runs; the private field is non-null
                        // here because the LoadSpan property was already read in the condition
                        // above.
                        LogLazyLoad();
                        this.loadSpan.EudID.Load = true;
                    }

                    // The cast requires the runtime type to be EudHomePageLayoutPreference; the
                    // getter then returns whatever the backing field holds after Fill returns.
                    Services.EudHomePageLayoutPreferenceService.Fill((EudHomePageLayoutPreference)this);
                 }

                 return eudID;
            }
            set
            {
                // Runs before the new value or its load state is touched.
                VerifyIsEditable();

                int newEudID = value;

                // A value set during a load pass is the stored value, so the field becomes Loaded
                // rather than Dirty.
                if (this.IsLoading)
                {
                    this.LoadSpan.EudID.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.EudID.State == LoadSpanState.NotLoaded || this.eudID != newEudID)
                {
                    // Outside loading, assigning the same value to a Loaded field leaves its state
                    // alone: with eudID Loaded as 7, setting 7 keeps it Loaded and setting 9 makes
                    // it Dirty.
                    this.LoadSpan.EudID.SetState(LoadSpanState.Dirty);
                }

                // The value is stored in every branch, including when the state did not change.
                this.eudID = newEudID;
            }
        }

        #endregion


        #region CustomerID

        /// <summary>
        /// The current CustomerID for this EudHomePageLayoutPreference.
        /// </summary>
        public virtual int CustomerID
        {
            get
            {
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.CustomerID.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.CustomerID.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.CustomerID.Load = true;
                    }

                    // A read repeats the Fill call for as long as CustomerID's own state stays
                    // NotLoaded.
                    Services.EudHomePageLayoutPreferenceService.Fill((EudHomePageLayoutPreference)this);
                 }

                 return customerID;
            }
            set
            {
                VerifyIsEditable();

                int newCustomerID = value;

                if (this.IsLoading)
                {
                    this.LoadSpan.CustomerID.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.CustomerID.State == LoadSpanState.NotLoaded || this.customerID != newCustomerID)
                {
                    // Setting 0 on a never-loaded CustomerID still marks it Dirty, because the
                    // NotLoaded test is checked before the values are compared.
                    this.LoadSpan.CustomerID.SetState(LoadSpanState.Dirty);
                }

                this.customerID = newCustomerID;
            }
        }

        #endregion


        #region HomePageLayout

        /// <summary>
        /// The current HomePageLayout for this EudHomePageLayoutPreference.
        /// </summary>
        public virtual string HomePageLayout
        {
            get
            {
                 if (!IsLoading && !IsNew && 
                    (this.LoadSpan.HomePageLayout.State == LoadSpanState.NotLoaded)) 
                 {
                    // lazy load
                    if (!LoadSpan.HomePageLayout.Load) 
                    {
                        LogLazyLoad();
                        this.loadSpan.HomePageLayout.Load = true;
                    }

                    Services.EudHomePageLayoutPreferenceService.Fill((EudHomePageLayoutPreference)this);
                 }

                 return homePageLayout;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes the empty string and other input is trimmed before comparison, so
                // setting " wide " on a Loaded field holding "wide" compares equal and leaves the
                // state Loaded.
                string newHomePageLayout = value == null ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    this.LoadSpan.HomePageLayout.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.HomePageLayout.State == LoadSpanState.NotLoaded || this.homePageLayout != newHomePageLayout)
                {
                    this.LoadSpan.HomePageLayout.SetState(LoadSpanState.Dirty);
                }

                this.homePageLayout = newHomePageLayout;
            }
        }

        #endregion


        #endregion

        #region Methods
        
        #region Internal Methods

        /// <summary>
        /// Sets the load span of the current EudHomePageLayoutPreference.
        /// </summary>
        internal void SetLoadSpan(EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
            // Null is rejected outright, so this method never drops back to the default span that
            // LoadSpan would build.
            if(loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            // The caller's span is kept by reference, so its per-field states replace the current
            // ones at the next property access.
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
