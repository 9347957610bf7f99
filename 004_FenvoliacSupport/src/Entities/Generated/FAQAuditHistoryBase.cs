/*
 * Holds the four stored fields of an FAQ audit record (a creation date, an entry text, an owning
 * SupportRepresentative and the FrequentlyAskedQuestion it refers to) and loads each one on demand
 * under a FAQAuditHistoryLoadSpan. Each getter, for an existing entity that is not in the middle
 * of a load, asks FAQAuditHistoryService.Fill to populate the entity when that field is still
 * Unloaded. Each setter records in the span whether the field was loaded or changed. The two
 * entity references share sub-spans with this entity's span and are set read-only, and SetReadOnly
 * passes on to them.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class FAQAuditHistoryBase : EntityBase
    {
        #region "  Constructors  "

        /// <summary>
        /// Simple no-arg Constructor.
        /// </summary>
        public FAQAuditHistoryBase() : this(0) {}

        /// <summary>
        /// Construct a new with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        public FAQAuditHistoryBase(int identifier) : this(identifier, null) {}
        #endregion

        #region "  State Variables  "

        /// <summary></summary>
        protected DateTime createdDate = DateTime.MinValue;

        /// <summary></summary>
        protected string entry = string.Empty;

        /// <summary></summary>
        protected SupportRepresentative owner;

        /// <summary></summary>
        protected FrequentlyAskedQuestion fAQEntry;
        #endregion

        #region "  Entity Constructor  "

        /// <summary>
        /// Construct a new FAQAuditHistory with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        /// <param name="fAQAuditHistoryLoadSpan"></param>
        public FAQAuditHistoryBase(int identifier, FAQAuditHistoryLoadSpan fAQAuditHistoryLoadSpan) : base(identifier)
        {
            // A null span yields a fresh span built with false. Otherwise a new span is built from
            // the caller's, so the field never refers to the caller's object.
            if(fAQAuditHistoryLoadSpan == null)
                loadSpan = new FAQAuditHistoryLoadSpan(false);
            else
                loadSpan = new FAQAuditHistoryLoadSpan(fAQAuditHistoryLoadSpan);
        }
        #endregion

        /// <summary>
        /// The FAQAuditHistoryLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        private FAQAuditHistoryLoadSpan loadSpan;

        /// <summary>
        /// The FAQAuditHistoryLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        public FAQAuditHistoryLoadSpan LoadSpan
        {
            get
            {
                if(loadSpan == null)
                    loadSpan = new FAQAuditHistoryLoadSpan(false);

                return loadSpan;
            }
        }

        /// <summary>
        /// createdDate
        /// </summary>
        public virtual DateTime CreatedDate
        {
            get
            {
                // Lazy loading happens only for an existing entity outside a load whose
                // CreatedDate state is still Unloaded. A new entity just returns the field
                // default, DateTime.MinValue.
                if(!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
                {
                    // If the field was not requested up front, this access is logged as a lazy
                    // load and its Load flag is set before Fill runs.
                    if(!LoadSpan.CreatedDate.Load)
                    {
                        LogLazyLoad();
                        // The field is used here rather than the property; it is not null because
                        // the LoadSpan getter has just run.
                        loadSpan.CreatedDate.Load = true;
                    }

                    // The cast requires the runtime type to be FAQAuditHistory; any other subclass
                    // would throw InvalidCastException.
                    FAQAuditHistoryService.Fill((FAQAuditHistory)this);
                }
                
                return createdDate;
            }
            set
            {
                VerifyIsEditable();
               
                DateTime newValue = value;

                // During a load the value comes from storage, so the field is marked Loaded.
                // Otherwise it is marked Dirty when it was never loaded or when the new value
                // differs, and the state is kept if neither holds. Example: a loaded date set
                // again to the same DateTime keeps its state.
                if(IsLoading)
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || createdDate != newValue)
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);

                createdDate = newValue;
            }
        }

        /// <summary>
        /// entry
        /// </summary>
        public virtual string Entry
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }

                    FAQAuditHistoryService.Fill((FAQAuditHistory)this);
                }
                
                return entry;
            }
            set
            {
                VerifyIsEditable();
               
                // Null becomes string.Empty and surrounding whitespace is trimmed before the
                // comparison, so setting " note " on a loaded entry of "note" does not mark it
                // Dirty.
                string newValue = value == null ? string.Empty : value.Trim();

                if(IsLoading)
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Entry.State == LoadSpanState.Unloaded || entry != newValue)
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);

                entry = newValue;
            }
        }

        /// <summary>
        /// owner
        /// </summary>
        public virtual SupportRepresentative Owner
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Owner.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }

                    FAQAuditHistoryService.Fill((FAQAuditHistory)this);
                }

                // Owner never returns null. When no representative is held, an empty
                // SupportRepresentative is created, Merge is called with its own span, the shared
                // Owner sub-span is attached to it, and the placeholder is set read-only.
                if(owner == null)
                {
                    owner = new SupportRepresentative();
                    LoadSpan.Owner.Merge(owner.LoadSpan);
                    owner.SetLoadSpan(LoadSpan.Owner);
                    owner.SetReadOnly();
                }
                return owner;
            }
            set
            {
                VerifyIsEditable();
               
                SupportRepresentative newValue = value;

                // Assigning null marks the field Dirty if a representative was held. The next get
                // then returns a new empty placeholder instead of null.
                if(IsLoading)
                    LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Owner.State == LoadSpanState.Unloaded || owner != newValue)
                    LoadSpan.Owner.SetState(LoadSpanState.Dirty);

                owner = newValue;

                if(owner != null)
                {
                    // A child whose span is already the Owner sub-span is left alone. Any other
                    // child has its span merged and replaced, so parent and child hold the same
                    // sub-span object.
                    if(owner.LoadSpan != LoadSpan.Owner)
                    {
                        LoadSpan.Owner.Merge(owner.LoadSpan);
                        owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    // Any assigned representative has SetReadOnly called on it, whether or not its
                    // span was replaced.
                    owner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// faqEntry
        /// </summary>
        public virtual FrequentlyAskedQuestion FAQEntry
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.FAQEntry.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.FAQEntry.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.FAQEntry.Load = true;
                    }

                    FAQAuditHistoryService.Fill((FAQAuditHistory)this);
                }

                // This uses the same placeholder steps as Owner, with an empty
                // FrequentlyAskedQuestion and the FAQEntry sub-span.
                if(fAQEntry == null)
                {
                    fAQEntry = new FrequentlyAskedQuestion();
                    LoadSpan.FAQEntry.Merge(fAQEntry.LoadSpan);
                    fAQEntry.SetLoadSpan(LoadSpan.FAQEntry);
                    fAQEntry.SetReadOnly();
                }
                return fAQEntry;
            }
            set
            {
                VerifyIsEditable();
               
                FrequentlyAskedQuestion newValue = value;

                if(IsLoading)
                    LoadSpan.FAQEntry.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.FAQEntry.State == LoadSpanState.Unloaded || fAQEntry != newValue)
                    LoadSpan.FAQEntry.SetState(LoadSpanState.Dirty);

                fAQEntry = newValue;

                if(fAQEntry != null)
                {
                    if(fAQEntry.LoadSpan != LoadSpan.FAQEntry)
                    {
                        LoadSpan.FAQEntry.Merge(fAQEntry.LoadSpan);
                        fAQEntry.SetLoadSpan(LoadSpan.FAQEntry);
                    }
                    fAQEntry.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// set the LoadSpan for this instance (recursively too!)
        /// </summary>
        /// <param name="loadSpan">the new LoadSpan</param>
        /// <remarks>
        /// This method is intended to only be called from the entity service layer.
        /// </remarks>
        internal void SetLoadSpan(FAQAuditHistoryLoadSpan loadSpan)
        {
            // A null span is rejected with ArgumentNullException. The given span is stored as is,
            // without the new span the constructor builds.
            if(loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// The base runs first, then SetReadOnly is called on whichever of owner and FAQ entry are
        /// already held. Children created later by the getters are set read-only there.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if(owner != null)
                owner.SetReadOnly();

            if(fAQEntry != null)
                fAQEntry.SetReadOnly();
        }
    }
}
