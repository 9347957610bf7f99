/*
 * Holds lazily loaded values for a change approval history entry. Each getter looks at its field's
 * state in a ChangeApprovalHistoryLoadSpan. For a persisted entity that is not currently loading,
 * it calls ChangeApprovalHistoryService.Fill before returning the backing field. Setters record a
 * value as Loaded while loading, or Dirty when a caller changes it. Owner shares its span with
 * this entity's LoadSpan.Owner entry and is kept read-only, and SetReadOnly cascades to it.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class ChangeApprovalHistoryBase : EntityBase
    {

        /// <summary>
        /// Null until assigned or filled; the Owner getter then replaces null with a blank
        /// read-only SupportRepresentative.
        /// </summary>
        protected SupportRepresentative owner = null;
        /// <summary>
        /// The constructors always set this and SetLoadSpan refuses null, so the lazy creation in
        /// LoadSpan is only a fallback.
        /// </summary>
        private ChangeApprovalHistoryLoadSpan loadSpan;
        
        public ChangeApprovalHistoryBase()
            : this(0)
        {
        }
        
        public ChangeApprovalHistoryBase(int identifier)
            : this(identifier, null)
        {
        }
        
        /// <summary>
        /// Values returned while nothing has been set or filled, since getters skip Fill for a new
        /// entity. For example, a new entry's CreatedDate reads as DateTime.MinValue.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;
        protected string entry = String.Empty;
        protected string changeNumber = String.Empty;
        
        /// <summary>
        /// A null span gives a fresh span built with false. Otherwise a new span is built from the
        /// given one rather than storing that instance, unlike SetLoadSpan.
        /// </summary>
        public ChangeApprovalHistoryBase(int identifier, ChangeApprovalHistoryLoadSpan changeApprovalHistoryLoadSpan) : base(identifier)
        {
            if ( changeApprovalHistoryLoadSpan == null ) {
                loadSpan = new ChangeApprovalHistoryLoadSpan(false);
            }
            else {
                loadSpan = new ChangeApprovalHistoryLoadSpan(changeApprovalHistoryLoadSpan);
            }
        }
        
        public ChangeApprovalHistoryLoadSpan LoadSpan {
            get {
                if ( loadSpan == null ) {
                    loadSpan = new ChangeApprovalHistoryLoadSpan(false);
                }
                return loadSpan;
            }
        }

        public virtual DateTime CreatedDate {
            get {
                // Fill runs only for a persisted entity, outside loading, whose field is still
                // NotLoaded. The field's Load flag is raised and logged once before the call, and
                // Fill receives this cast to ChangeApprovalHistory, so lazy reads need an instance
                // of that subclass.
                if ( !this.IsLoading && !this.IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.CreatedDate.Load ) {
                        this.LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    ChangeApprovalHistoryService.Fill((ChangeApprovalHistory)this);
                }
                return createdDate;
            }
            set {
                VerifyIsEditable();
                DateTime val = value;
                // While loading, the value is recorded as Loaded. Otherwise it becomes Dirty when
                // nothing was loaded yet or the value differs, so re-assigning an identical loaded
                // date leaves the state unchanged.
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
                    ChangeApprovalHistoryService.Fill((ChangeApprovalHistory)this);
                }
                return entry;
            }
            set {
                VerifyIsEditable();
                // The value is normalized before comparison. For example, " ok " stores "ok", and
                // if "ok" was already loaded, the state stays as it was.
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
                    ChangeApprovalHistoryService.Fill((ChangeApprovalHistory)this);
                }
                return changeNumber;
            }
            set {
                VerifyIsEditable();
                // Same normalization as Entry: null becomes empty and surrounding whitespace is
                // trimmed before the dirty check.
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
                    ChangeApprovalHistoryService.Fill((ChangeApprovalHistory)this);
                }
                // After any fill, a still-null owner is replaced by a blank SupportRepresentative.
                // Its span is merged into LoadSpan.Owner and then replaced by it, so both objects
                // track one span; it is made read-only, and the getter never returns null.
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
                // A non-null owner is made to share LoadSpan.Owner and is set read-only. The merge
                // runs only when the spans are different objects, so assigning an owner that
                // already shares the span just re-applies read-only.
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
        /// Stores the given instance itself, so state changes made through either holder are seen
        /// by both; null is rejected with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(ChangeApprovalHistoryLoadSpan loadSpan) {
            if ( loadSpan == null ) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        
        /// <summary>
        /// Also marks a held owner read-only; if no owner has been assigned or read yet, only this
        /// entity changes.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
            if ( owner != null ) {
                owner.SetReadOnly();
            }
        }

    }
}
