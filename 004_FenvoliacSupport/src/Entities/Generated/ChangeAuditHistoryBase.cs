/*
 * Holds lazily loaded values for a change audit history entry: creation date, entry text, change
 * number and owner. A getter on a persisted entity outside loading calls
 * ChangeAuditHistoryService.Fill when its field in the ChangeAuditHistoryLoadSpan is NotLoaded.
 * Setters mark fields Loaded during loading and Dirty on a real change. The owner shares
 * LoadSpan.Owner and is kept read-only, including when SetReadOnly runs on this entity.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class ChangeAuditHistoryBase : EntityBase
    {

        /// <summary>
        /// Null until set or filled; reading Owner turns null into a blank read-only
        /// SupportRepresentative.
        /// </summary>
        protected SupportRepresentative owner = null;
        /// <summary>
        /// Always set by the constructors, and SetLoadSpan rejects null, so the null check in
        /// LoadSpan is a fallback only.
        /// </summary>
        private ChangeAuditHistoryLoadSpan loadSpan;
        
        public ChangeAuditHistoryBase()
            : this(0)
        {
        }
        
        public ChangeAuditHistoryBase(int identifier)
            : this(identifier, null)
        {
        }
        
        /// <summary>
        /// Values a new entity reports, since its getters never call Fill. For example, Entry reads
        /// as an empty string until assigned.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;
        protected string entry = String.Empty;
        protected string changeNumber = String.Empty;
        
        /// <summary>
        /// A null span is replaced by a fresh one built with false. Otherwise a new span built from
        /// the argument is kept, not the argument itself.
        /// </summary>
        public ChangeAuditHistoryBase(int identifier, ChangeAuditHistoryLoadSpan changeAuditHistoryLoadSpan) : base(identifier)
        {
            if ( changeAuditHistoryLoadSpan == null ) {
                loadSpan = new ChangeAuditHistoryLoadSpan(false);
            }
            else {
                loadSpan = new ChangeAuditHistoryLoadSpan(changeAuditHistoryLoadSpan);
            }
        }
        
        public ChangeAuditHistoryLoadSpan LoadSpan {
            get {
                if ( loadSpan == null ) {
                    loadSpan = new ChangeAuditHistoryLoadSpan(false);
                }
                return loadSpan;
            }
        }

        public virtual DateTime CreatedDate {
            get {
                // Fill happens only when the entity is neither new nor loading and this field is
                // still NotLoaded. The Load flag is raised once, with a log entry, and Fill
                // receives this cast to ChangeAuditHistory.
                if ( !this.IsLoading && !this.IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.CreatedDate.Load ) {
                        this.LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    ChangeAuditHistoryService.Fill((ChangeAuditHistory)this);
                }
                return createdDate;
            }
            set {
                VerifyIsEditable();
                DateTime val = value;
                // While loading, the field is marked Loaded. Otherwise it becomes Dirty if it was
                // never loaded or the date differs; an identical date over a loaded one keeps the
                // state.
                if ( IsLoading) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != val ) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }
                createdDate = val;
            }
        }

        public virtual string Entry {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.Entry.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.Entry.Load ) {
                        this.LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    ChangeAuditHistoryService.Fill((ChangeAuditHistory)this);
                }
                return entry;
            }
            set {
                VerifyIsEditable();
                // Normalized first: null becomes empty and whitespace is trimmed. For example, "
                // done" over a loaded "done" changes nothing in the span.
                string val = value == null ? String.Empty : value.Trim();
                if ( IsLoading) {
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.Entry.State == LoadSpanState.NotLoaded || entry != val ) {
                    LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }
                entry = val;
            }
        }

        public virtual string ChangeNumber {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.ChangeNumber.Load ) {
                        this.LogLazyLoad();
                        loadSpan.ChangeNumber.Load = true;
                    }
                    ChangeAuditHistoryService.Fill((ChangeAuditHistory)this);
                }
                return changeNumber;
            }
            set {
                VerifyIsEditable();
                // Same normalization as Entry, so a padded change number is stored trimmed.
                string val = value == null ? String.Empty : value.Trim();
                if ( IsLoading) {
                    LoadSpan.ChangeNumber.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded || changeNumber != val ) {
                    LoadSpan.ChangeNumber.SetState(LoadSpanState.Dirty);
                }
                changeNumber = val;
            }
        }

        public virtual SupportRepresentative Owner {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.Owner.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.Owner.Load ) {
                        this.LogLazyLoad();
                        LoadSpan.Owner.Load = true;
                    }
                    ChangeAuditHistoryService.Fill((ChangeAuditHistory)this);
                }
                // A still-null owner after filling is replaced by a blank SupportRepresentative.
                // Its span is merged into LoadSpan.Owner and then swapped for it, and it is made
                // read-only, so this getter never returns null.
                if ( owner == null ) {
                    owner = new SupportRepresentative();
                    LoadSpan.Owner.Merge(owner.LoadSpan);
                    owner.SetLoadSpan(LoadSpan.Owner);
                    owner.SetReadOnly();
                }
                return owner;
            }
            set {
                VerifyIsEditable();
                SupportRepresentative val = value;
                if ( IsLoading) {
                    LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.Owner.State == LoadSpanState.NotLoaded || owner != val ) {
                    LoadSpan.Owner.SetState(LoadSpanState.Dirty);
                }
                owner = val;
                // A non-null owner ends up sharing LoadSpan.Owner and read-only. The merge and
                // swap are skipped when it already holds that exact span.
                if ( owner != null ) {
                    //	If the LoadSpans to not match, then perform a Merge to
                    //	sync the load spans and replace the current loadspan
                    //	with the one from the updated object
                    if ( owner.LoadSpan != LoadSpan.Owner ) {
                        LoadSpan.Owner.Merge(owner.LoadSpan);
                        owner.SetLoadSpan(LoadSpan.Owner);
                    }
                    owner.SetReadOnly();
                }
            }
        }
        
        /// <summary>
        /// Keeps the passed instance itself, so both holders see later state changes; null throws
        /// ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(ChangeAuditHistoryLoadSpan loadSpan) {
            if ( loadSpan == null ) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        
        /// <summary>
        /// Cascades read-only to the owner only if one is currently held.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if ( owner != null ) {
                owner.SetReadOnly();
            }
        }

    }
}
