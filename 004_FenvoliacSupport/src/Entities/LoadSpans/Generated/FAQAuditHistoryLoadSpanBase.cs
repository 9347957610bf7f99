/*
 * Generated base for FAQ audit-history load spans. It holds flags for CreatedDate and Entry plus
 * two nested spans: Owner, a support representative, and FAQEntry, a question. Every child is
 * created lazily on first read with this span as its owner or instantiating span. The copy
 * constructor, Merge, LoadProperties, IsBaseDirty and LoadAllProperties all walk the same four
 * children, handling plain properties by flag and recursing into nested spans only when they are
 * loaded. Merge combines two selections: flags only ever turn on, and each child's state is then
 * taken from the incoming span.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class FAQAuditHistoryLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty createdDate;
        private LoadSpanProperty entry;
        /// <summary>
        /// Nested spans stay null until read or copied; a null field only means the child has not
        /// been touched yet.
        /// </summary>
        private SupportRepresentativeLoadSpan owner;
        private FrequentlyAskedQuestionLoadSpan fAQEntry;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts from an empty span through this(false, null), so the copy has no instantiating
        /// span and nothing loaded. It then copies the source's own Load flag and each child's
        /// flag, but no states.
        /// </summary>
        protected FAQAuditHistoryLoadSpanBase(FAQAuditHistoryLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            CreatedDate.Load = loadSpan.CreatedDate.Load;
            Entry.Load = loadSpan.Entry.Load;

            // Nested spans are deep-copied only when loaded. An unloaded Owner or FAQEntry in the
            // source is not copied and is recreated empty on demand.
            if (loadSpan.Owner.Load)
            {
                owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }

            if (loadSpan.FAQEntry.Load)
            {
                fAQEntry = new FrequentlyAskedQuestionLoadSpan(loadSpan.FAQEntry);
            }


        }

        /// <summary>
        /// Used by the lazy getters of spans that hold this one as a child, and by the derived
        /// constructors.
        /// </summary>
        protected FAQAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        public LoadSpanProperty CreatedDate
        {
            get
            {
                if (createdDate == null)
                {
                    createdDate = new LoadSpanProperty(this);
                }

                return createdDate;
            }
        }

        public LoadSpanProperty Entry
        {
            get
            {
                if (entry == null)
                {
                    entry = new LoadSpanProperty(this);
                }

                return entry;
            }
        }

        /// <summary>
        /// Created with loadAllProperties false and this span as the instantiating span.
        /// </summary>
        public SupportRepresentativeLoadSpan Owner 
        { 
            get 
            { 
                if(owner == null) 
                { 
                    owner = new SupportRepresentativeLoadSpan(false, this); 
                } 
 
                return owner; 
            } 
        } 
 
        public FrequentlyAskedQuestionLoadSpan FAQEntry 
        { 
            get 
            { 
                if(fAQEntry == null) 
                { 
                    fAQEntry = new FrequentlyAskedQuestionLoadSpan(false, this); 
                } 
 
                return fAQEntry; 
            } 
        } 
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // Short-circuit evaluation: if CreatedDate.Load is true, for example, Owner and
            // FAQEntry are not read here and are not created as a side effect.
            get { return CreatedDate.Load || Entry.Load || Owner.Load || FAQEntry.Load; }
        }

        internal bool IsBaseDirty
        {
            // One child in LoadSpanState.Dirty is enough to make the whole span dirty.
            get { return CreatedDate.State.Equals (LoadSpanState.Dirty) || Entry.State.Equals (LoadSpanState.Dirty) || Owner.State.Equals(LoadSpanState.Dirty) || FAQEntry.State.Equals(LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(FAQAuditHistoryLoadSpan loadSpan)
        {
            // Flags combine with OR: false and true gives true, and true and false stays true, so
            // a merge only widens what is loaded.
            CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
            Entry.Load = Entry.Load || loadSpan.Entry.Load;

            // Only a loaded incoming Owner or FAQEntry is merged in recursively; an unloaded one
            // leaves this side's selection as it was.
            if (loadSpan.Owner.Load)
            {
                Owner.Merge(loadSpan.Owner);
            }

            if (loadSpan.FAQEntry.Load)
            {
                FAQEntry.Merge(loadSpan.FAQEntry);
            }

            // States are set after all flags and nested merges, for every child whether or not it
            // was loaded, so the incoming span's states win.
            CreatedDate.SetState(loadSpan.CreatedDate.State);
            Entry.SetState(loadSpan.Entry.State);
            Owner.SetState(loadSpan.Owner.State);
            FAQEntry.SetState(loadSpan.FAQEntry.State);
        }

        /// <summary>
        /// Marks Owner and FAQEntry as loaded but does not call their LoadAllProperties, so their
        /// inner properties keep their own flags.
        /// </summary>
        public override void LoadAllProperties()
        {
            CreatedDate.Load = true;
            Entry.Load = true;
            Owner.Load = true;
            FAQEntry.Load = true;
        }
        #endregion
    }
}
