/*
 * Defines the abstract base for feedback left on a knowledge entry: a text entry, a creation date,
 * a rating, and links to a knowledge entry, a customer and a support representative. Each property
 * goes through a load span that records state per field. A getter on a saved object that is not
 * being loaded, whose field is still NoLoad, asks KnowledgeEntryFeedbackService.Fill to populate
 * the object. A setter marks the field Loaded while the object is loading, and otherwise marks it
 * Dirty if the field was never loaded or its value changed. Related entities share a sub-span of
 * this object's span and are made read-only, and SetReadOnly here cascades to whichever of them
 * are already held.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
     public abstract class KnowledgeEntryFeedbackBase : EntityBase {
        /// <summary>
        ///    KnowledgeEntryFeedbackBase constructor.
        /// </summary>

        public KnowledgeEntryFeedbackBase() : this(0) {}

          /// <summary>
          ///   Initializes a new instance of the KnowledgeEntryFeedbackBase class.  The 
          ///   driving field property (Id) is needed in order to perform any 
          ///   database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
        public KnowledgeEntryFeedbackBase(int identifier) : this(identifier, null) {}

          /// <summary>
          ///   Initializes a new instance of the KnowledgeEntryFeedbackBase class with 
          ///   the specified load span.  The driving field property (Id) is 
          ///   needed in order to perform any database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
          /// <param name = "knowledgeEntryFeedbackLoadSpan">The load span.</param>
        public KnowledgeEntryFeedbackBase(int identifier, KnowledgeEntryFeedbackLoadSpan knowledgeEntryFeedbackLoadSpan) : base (identifier) {
            // A null argument gives a fresh span built with false. Otherwise a new span is
            // constructed from the argument, so the instance holds its own span object rather than
            // the caller's; SetLoadSpan, by contrast, stores the reference it is given.
            if (knowledgeEntryFeedbackLoadSpan == null) { 
                loadSpan = new KnowledgeEntryFeedbackLoadSpan(false);
            } else {
                loadSpan = new KnowledgeEntryFeedbackLoadSpan(knowledgeEntryFeedbackLoadSpan);
            }           

              
        }

        #region Load Span
        /// <summary>
        /// Per-field load and dirty state for this instance; every property getter and setter below
        /// reads or updates its entry here.
        /// </summary>
        private KnowledgeEntryFeedbackLoadSpan loadSpan;

          /// <summary>
          /// The load span for this instance.
          /// </summary>
          /// <remarks>
          /// This property should only
          /// be used by internal framework applications.
          /// </remarks>
        public KnowledgeEntryFeedbackLoadSpan LoadSpan {
            get {
                // Rebuilds the span if the field is null, so LoadSpan never returns null to any
                // caller.
                if (loadSpan == null) {
                    loadSpan = new KnowledgeEntryFeedbackLoadSpan(false);
                }
                return loadSpan;
            }
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// Backing fields start empty, MinValue, zero or null. A new object returns these as they
        /// are, because IsNew skips the fill in every getter.
        /// </summary>
        protected string entry = string.Empty;
        protected DateTime createdDate = DateTime.MinValue;
        protected int rating;
        /// <summary>
        /// Related entities start null; their getters hand out a read-only placeholder instead of
        /// returning null.
        /// </summary>
        protected KnowledgeEntry knowledgeEntry;
        protected Customer customer;
        protected SupportRepresentative supportRepresentative;
        #endregion

        #region Public Properties
        
          /// <summary>
          /// Entry.
          /// </summary>
          [Auditable("Comment", false, false, false, false, 2) ]
        public virtual string Entry {
            get {
                // Lazy loading happens only on a saved object that is not mid-load and whose Entry
                // state is still NoLoad. During loading, or on a new object, the field is returned
                // as it is.
                if (!IsLoading && !IsNew && (LoadSpan.Entry.State == LoadSpanState.NoLoad)) {
                    // The Load flag makes LogLazyLoad run only on the first lazy read of this
                    // field, while Fill runs on every read as long as the state stays NoLoad. The
                    // field loadSpan is non-null here because the LoadSpan getter in the condition
                    // just ensured it.
                    if (!LoadSpan.Entry.Load) {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    // The cast requires the runtime type to be KnowledgeEntryFeedback; any other
                    // subclass throws InvalidCastException here.
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                return this.entry;
            }
    
            set {
                VerifyIsEditable();
                // Null becomes an empty string and other values are trimmed before the comparison.
                // For example, assigning " tip " when entry is already "tip" and the state is
                // Loaded leaves the field clean.
                string c = value == null ? string.Empty : value.Trim();
                // While the object is being loaded, an assignment only records that the field now
                // holds loaded data, and never marks it Dirty.
                if (IsLoading) {
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Entry.State == LoadSpanState.NoLoad || entry != c) {
                    // Reached when the field was never loaded, even if the value equals the
                    // default, or when the trimmed value differs from the current one.
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }
                this.entry = c;
			}
		}

          /// <summary>
          /// CreatedDate.
          /// </summary>
        public virtual DateTime CreatedDate {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.CreatedDate.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.CreatedDate.Load) {
                        LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                return this.createdDate;
            }
    
            set {
                VerifyIsEditable();
                DateTime c = value;
                if (IsLoading) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.CreatedDate.State == LoadSpanState.NoLoad || createdDate != c) {
                    // Same rule as Entry: a never-loaded field turns Dirty on any assignment, a
                    // loaded one only when the date differs.
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }
                this.createdDate = c;
			}
		}

          /// <summary>
          /// Rating.
          /// </summary>
          [Auditable("Rating", false, false, false, false, 3) ]
        public virtual int Rating {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.Rating.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.Rating.Load) {
                        LogLazyLoad();
                        loadSpan.Rating.Load = true;
                    }
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                return this.rating;
            }
    
            set {
                VerifyIsEditable();
                // The rating is stored as given, with no range check.
                int c = value;
                if (IsLoading) {
                    LoadSpan.Rating.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Rating.State == LoadSpanState.NoLoad || rating != c) {
                    LoadSpan.Rating.SetState(LoadSpanState.Dirty);
                }
                this.rating = c;
			}
		}
        
        
          /// <summary>
          /// KnowledgeEntry.
          /// </summary>
        public virtual KnowledgeEntry KnowledgeEntry {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.KnowledgeEntry.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.KnowledgeEntry.Load) {
                        LogLazyLoad();
                        LoadSpan.KnowledgeEntry.Load = true;
                    }
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                // If no related entity is set, even after a fill, a new KnowledgeEntry is created
                // and kept, so repeated reads return the same placeholder rather than null.
                if (knowledgeEntry == null) {
                    knowledgeEntry = new KnowledgeEntry();
                    // Merge is called while the placeholder still has its own span; the
                    // placeholder is then switched to this object's KnowledgeEntry sub-span, so
                    // both objects track that entity's fields through one span.
                    LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
                    knowledgeEntry.SetLoadSpan(LoadSpan.KnowledgeEntry);
                    knowledgeEntry.SetReadOnly();
                }
                return knowledgeEntry;
            }
    
            set {
                VerifyIsEditable();
                KnowledgeEntry c = value;
                if (IsLoading) {
                    LoadSpan.KnowledgeEntry.SetState( LoadSpanState.Loaded);
                } else if (LoadSpan.KnowledgeEntry.State == LoadSpanState.NoLoad || knowledgeEntry != c) {
                    // Dirty when the link was never loaded, or when c differs from the current
                    // field under KnowledgeEntry's != operator.
                    LoadSpan.KnowledgeEntry.SetState( LoadSpanState.Dirty);

                }
                // Assigning null stores null, and the next read of the getter then creates a fresh
                // placeholder.
                knowledgeEntry = c;
                // if we have a value then make sure we are using the same 
                // load span.
                if (knowledgeEntry != null) {

                    // Merging is skipped when the entity already uses this object's sub-span, for
                    // instance when the same instance is assigned again.
                    if (knowledgeEntry.LoadSpan != LoadSpan.KnowledgeEntry) {
                        LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
                        knowledgeEntry.SetLoadSpan(LoadSpan.KnowledgeEntry);
                    }
                    // Any entity assigned here is made read-only, including an instance the caller
                    // still holds.
                    knowledgeEntry.SetReadOnly();
                }

			}
		}
        
        
          /// <summary>
          /// Customer.
          /// </summary>
        public virtual Customer Customer {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.Customer.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.Customer.Load) {
                        LogLazyLoad();
                        LoadSpan.Customer.Load = true;
                    }
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                // Same placeholder handling as KnowledgeEntry, using the Customer sub-span.
                if (customer == null) {
                    customer = new Customer();
                    LoadSpan.Customer.Merge(customer.LoadSpan);
                    customer.SetLoadSpan(LoadSpan.Customer);
                    customer.SetReadOnly();
                }
                return customer;
            }
    
            set {
                VerifyIsEditable();
                Customer c = value;
                if (IsLoading) {
                    LoadSpan.Customer.SetState( LoadSpanState.Loaded);
                } else if (LoadSpan.Customer.State == LoadSpanState.NoLoad || customer != c) {
                    LoadSpan.Customer.SetState( LoadSpanState.Dirty);

                }
                customer = c;
                // if we have a value then make sure we are using the same 
                // load span.
                if (customer != null) {

                    if (customer.LoadSpan != LoadSpan.Customer) {
                        LoadSpan.Customer.Merge(customer.LoadSpan);
                        customer.SetLoadSpan(LoadSpan.Customer);
                    }
                    customer.SetReadOnly();
                }

			}
		}
        
        
          /// <summary>
          /// SupportRepresentative.
          /// </summary>
        public virtual SupportRepresentative SupportRepresentative {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.SupportRepresentative.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.SupportRepresentative.Load) {
                        LogLazyLoad();
                        LoadSpan.SupportRepresentative.Load = true;
                    }
                    KnowledgeEntryFeedbackService.Fill((KnowledgeEntryFeedback) this);
                }
                // Same placeholder handling as KnowledgeEntry, using the SupportRepresentative
                // sub-span.
                if (supportRepresentative == null) {
                    supportRepresentative = new SupportRepresentative();
                    LoadSpan.SupportRepresentative.Merge(supportRepresentative.LoadSpan);
                    supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
                    supportRepresentative.SetReadOnly();
                }
                return supportRepresentative;
            }
    
            set {
                VerifyIsEditable();
                SupportRepresentative c = value;
                if (IsLoading) {
                    LoadSpan.SupportRepresentative.SetState( LoadSpanState.Loaded);
                } else if (LoadSpan.SupportRepresentative.State == LoadSpanState.NoLoad || supportRepresentative != c) {
                    LoadSpan.SupportRepresentative.SetState( LoadSpanState.Dirty);

                }
                supportRepresentative = c;
                // if we have a value then make sure we are using the same 
                // load span.
                if (supportRepresentative != null) {

                    if (supportRepresentative.LoadSpan != LoadSpan.SupportRepresentative) {
                        LoadSpan.SupportRepresentative.Merge(supportRepresentative.LoadSpan);
                        supportRepresentative.SetLoadSpan(LoadSpan.SupportRepresentative);
                    }
                    supportRepresentative.SetReadOnly();
                }

			}
		}
        #endregion
        

        
        #region Internal Methods

        ///<summary>
        ///   Sets the load span used for instances loaded from the database.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        internal void SetLoadSpan(KnowledgeEntryFeedbackLoadSpan loadSpan) {
            // Unlike the constructor, a null span is rejected with ArgumentNullException, and the
            // given reference is stored as it is, so this object and the caller share one span
            // object.
            if (loadSpan == null) {
                throw new ArgumentNullException( "loadSpan" );
            }
            this.loadSpan = loadSpan;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Marks this object read-only first, then cascades to related entities. It reads the
        /// fields rather than the properties, so unset links trigger no fill and get no
        /// placeholder.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
                        
            if (knowledgeEntry != null) {
                knowledgeEntry.SetReadOnly();
            }
                        
            if (customer != null) {
                customer.SetReadOnly();
            }
                        
            if (supportRepresentative != null) {
                supportRepresentative.SetReadOnly();
            }
        }
        #endregion
    }
}
