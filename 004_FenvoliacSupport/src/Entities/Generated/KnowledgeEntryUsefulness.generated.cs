/*
 * Defines the abstract base for a usefulness vote on a knowledge entry: free-text comments,
 * separate IsUseful and IsNotUseful flags, a creation date, and links to a knowledge entry, a
 * customer and a support representative. Every property keeps its state in a load span. A read on
 * a saved, non-loading object whose field is still NoLoad calls
 * KnowledgeEntryUsefulnessService.Fill for the whole object. A write marks the field Loaded during
 * loading, and otherwise Dirty when the field was unloaded or its value changed. Linked entities
 * are switched onto sub-spans of this object's span and made read-only, and SetReadOnly pushes
 * read-only status down to any link already held.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
     public abstract class KnowledgeEntryUsefulnessBase : EntityBase {
        /// <summary>
        ///    KnowledgeEntryUsefulnessBase constructor.
        /// </summary>

        public KnowledgeEntryUsefulnessBase() : this(0) {}

          /// <summary>
          ///   Initializes a new instance of the KnowledgeEntryUsefulnessBase class.  The 
          ///   driving field property (Id) is needed in order to perform any 
          ///   database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
        public KnowledgeEntryUsefulnessBase(int identifier) : this(identifier, null) {}

          /// <summary>
          ///   Initializes a new instance of the KnowledgeEntryUsefulnessBase class with 
          ///   the specified load span.  The driving field property (Id) is 
          ///   needed in order to perform any database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
          /// <param name = "knowledgeEntryUsefulnessLoadSpan">The load span.</param>
        public KnowledgeEntryUsefulnessBase(int identifier, KnowledgeEntryUsefulnessLoadSpan knowledgeEntryUsefulnessLoadSpan) : base (identifier) {
            // Without a span argument the instance gets a new span built with false. With one, it
            // gets a new span constructed from it rather than the argument itself; SetLoadSpan
            // instead keeps the exact reference it receives.
            if (knowledgeEntryUsefulnessLoadSpan == null) { 
                loadSpan = new KnowledgeEntryUsefulnessLoadSpan(false);
            } else {
                loadSpan = new KnowledgeEntryUsefulnessLoadSpan(knowledgeEntryUsefulnessLoadSpan);
            }           

              
        }

        #region Load Span
        /// <summary>
        /// Holds per-field state that every getter checks and every setter updates.
        /// </summary>
        private KnowledgeEntryUsefulnessLoadSpan loadSpan;

          /// <summary>
          /// The load span for this instance.
          /// </summary>
          /// <remarks>
          /// This property should only
          /// be used by internal framework applications.
          /// </remarks>
        public KnowledgeEntryUsefulnessLoadSpan LoadSpan {
            get {
                // Lazily recreates the span so the property never yields null.
                if (loadSpan == null) {
                    loadSpan = new KnowledgeEntryUsefulnessLoadSpan(false);
                }
                return loadSpan;
            }
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// Defaults are what a new object reports: getters skip filling when IsNew, so Comments
        /// reads as empty and CreatedDate as DateTime.MinValue until assigned.
        /// </summary>
        protected string comments = string.Empty;
        protected DateTime createdDate = DateTime.MinValue;
        protected bool isUseful;
        protected bool isNotUseful;
        /// <summary>
        /// Links start null; the getters replace null with a read-only placeholder on first read.
        /// </summary>
        protected KnowledgeEntry knowledgeEntry;
        protected Customer customer;
        protected SupportRepresentative supportRepresentative;
        #endregion

        #region Public Properties
        
          /// <summary>
          /// Comments.
          /// </summary>
          [Auditable("Comment", false, false, false, false, 2) ]
        public virtual string Comments {
            get {
                // Only a saved object outside loading with an unloaded Comments field triggers a
                // fill; in any other case the current field is returned.
                if (!IsLoading && !IsNew && (LoadSpan.Comments.State == LoadSpanState.NoLoad)) {
                    // Because Load is set right after logging, LogLazyLoad fires once per field,
                    // while Fill repeats on each read for as long as the state is NoLoad. The
                    // loadSpan field is already non-null, since the LoadSpan getter in the
                    // condition created it if needed.
                    if (!LoadSpan.Comments.Load) {
                        LogLazyLoad();
                        loadSpan.Comments.Load = true;
                    }
                    // The cast succeeds only when this object is a KnowledgeEntryUsefulness; any
                    // other subclass fails with InvalidCastException.
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                return this.comments;
            }
    
            set {
                VerifyIsEditable();
                // Null is stored as an empty string and other text is trimmed first, so assigning
                // "  ok" over a loaded "ok" counts as no change and leaves the state as it is.
                string c = value == null ? string.Empty : value.Trim();
                // Assignments made while loading mark the field Loaded and never Dirty.
                if (IsLoading) {
                    LoadSpan.Comments.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Comments.State == LoadSpanState.NoLoad || comments != c) {
                    // Runs when the field was never loaded, even if the value matches the current
                    // one, or when the trimmed text differs.
                    LoadSpan.Comments.SetState(LoadSpanState.Dirty);
                }
                this.comments = c;
			}
		}

          /// <summary>
          /// IsUseful.
          /// </summary>
          [Auditable("Is Useful", false, false, false, false, 3) ]
        public virtual bool IsUseful {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.IsUseful.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.IsUseful.Load) {
                        LogLazyLoad();
                        loadSpan.IsUseful.Load = true;
                    }
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                // Reads only this flag; nothing in this class links its value to IsNotUseful.
                return this.isUseful;
            }
    
            set {
                VerifyIsEditable();
                // Setting IsUseful leaves isNotUseful untouched, so both flags can be true or both
                // false at once.
                bool c = value;
                if (IsLoading) {
                    LoadSpan.IsUseful.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.IsUseful.State == LoadSpanState.NoLoad || isUseful != c) {
                    // A loaded flag becomes Dirty only on an actual change; for example, true over
                    // true does nothing, and false over true marks it.
                    LoadSpan.IsUseful.SetState(LoadSpanState.Dirty);
                }
                this.isUseful = c;
			}
		}

          /// <summary>
          /// IsNotUseful.
          /// </summary>
          [Auditable("Is Not Useful", false, false, false, false, 4) ]
        public virtual bool IsNotUseful {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.IsNotUseful.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.IsNotUseful.Load) {
                        LogLazyLoad();
                        loadSpan.IsNotUseful.Load = true;
                    }
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                return this.isNotUseful;
            }
    
            set {
                VerifyIsEditable();
                // Independent of IsUseful: this setter changes only isNotUseful and its own state
                // entry.
                bool c = value;
                if (IsLoading) {
                    LoadSpan.IsNotUseful.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.IsNotUseful.State == LoadSpanState.NoLoad || isNotUseful != c) {
                    LoadSpan.IsNotUseful.SetState(LoadSpanState.Dirty);
                }
                this.isNotUseful = c;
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
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                return this.createdDate;
            }
    
            set {
                VerifyIsEditable();
                DateTime c = value;
                if (IsLoading) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.CreatedDate.State == LoadSpanState.NoLoad || createdDate != c) {
                    // Same rule as the other setters, using DateTime equality on the full value.
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }
                this.createdDate = c;
			}
		}
        
        
          /// <summary>
          /// KnowledgeEntry.
          /// </summary>
        public virtual KnowledgeEntry KnowledgeEntry {
            get {
                // Fills the object when the link is unloaded, then continues to the null check,
                // which runs on new objects too.
                if (!IsLoading && !IsNew && (LoadSpan.KnowledgeEntry.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.KnowledgeEntry.Load) {
                        LogLazyLoad();
                        LoadSpan.KnowledgeEntry.Load = true;
                    }
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                // Once created, the placeholder is kept in the field, so later reads return that
                // same instance.
                if (knowledgeEntry == null) {
                    knowledgeEntry = new KnowledgeEntry();
                    // The placeholder's span is merged into this object's KnowledgeEntry sub-span
                    // before the placeholder is made to use that sub-span, while its original span
                    // is still reachable.
                    LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
                    knowledgeEntry.SetLoadSpan(LoadSpan.KnowledgeEntry);
                    // The placeholder is made read-only before it is handed out.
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
                    // Dirty when the link was never loaded, or when the new value differs under
                    // KnowledgeEntry's != operator.
                    LoadSpan.KnowledgeEntry.SetState( LoadSpanState.Dirty);

                }
                // A null assignment clears the link, and the following get produces a new
                // placeholder.
                knowledgeEntry = c;
                // if we have a value then make sure we are using the same 
                // load span.
                if (knowledgeEntry != null) {

                    // When the entity already holds this sub-span, no merge or reassignment is
                    // done.
                    if (knowledgeEntry.LoadSpan != LoadSpan.KnowledgeEntry) {
                        LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
                        knowledgeEntry.SetLoadSpan(LoadSpan.KnowledgeEntry);
                    }
                    // Every non-null assigned entity is made read-only here, including one the
                    // caller keeps using.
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
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                // Customer follows the KnowledgeEntry pattern, backed by the Customer sub-span.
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

                    // Shares the Customer sub-span only when the assigned customer is on a
                    // different span.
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
                    KnowledgeEntryUsefulnessService.Fill((KnowledgeEntryUsefulness) this);
                }
                // SupportRepresentative follows the KnowledgeEntry pattern, backed by its own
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
        internal void SetLoadSpan(KnowledgeEntryUsefulnessLoadSpan loadSpan) {
            // A null span is refused with ArgumentNullException; any other span is kept by
            // reference, so outside changes to it affect this object.
            if (loadSpan == null) {
                throw new ArgumentNullException( "loadSpan" );
            }
            this.loadSpan = loadSpan;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// After the base call, only links already held in fields are made read-only. Reading the
        /// fields rather than the properties starts no fill and creates no placeholders.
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
