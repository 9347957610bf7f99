using System;
using System.Data.Common;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Provides the generated template for managing ChangeCorrespondenceHistory business components.
    /// </summary>
    public abstract class ChangeCorrespondenceHistoryBase : EntityBase
    {
        /// <summary>
        /// An owner comment for which history is kept.
        /// </summary>
        protected SupportRepresentative owner;

        /// <summary>
        /// Per-field load state (NotLoaded, Loaded or Dirty) plus a Load request flag for each
        /// field. Set by the constructor or by SetLoadSpan.
        /// </summary>
        private ChangeCorrespondenceHistoryLoadSpan loadSpan;

        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistoryBase class.
        /// </summary>
        public ChangeCorrespondenceHistoryBase()
            : this(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistoryBase class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCorrespondenceHistoryBase(int identifier)
            : this(identifier, null)
        {
        }

        /// <summary>
        /// The date on which this history entry was created.
        /// </summary>
        protected System.DateTime createdDate = DateTime.MinValue;

        /// <summary>
        /// The text of the change.
        /// </summary>
        protected string entry = String.Empty;

        /// <summary>
        /// The number of the change that the correspondence entry is about.
        /// </summary>
        protected string changeNumber = String.Empty;
        
        /// <summary>
        /// Instantiates a new instance of the ChangeCorrespondenceHistoryBase class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCorrespondenceHistoryLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCorrespondenceHistoryBase(int identifier, ChangeCorrespondenceHistoryLoadSpan changeCorrespondenceHistoryLoadSpan)
            : base(identifier)
        {
            // Null gets the same fresh span the one-argument constructors use; otherwise a new
            // span is built from the given one rather than storing the caller's instance.
            if (changeCorrespondenceHistoryLoadSpan == null)
            {
                this.loadSpan = new ChangeCorrespondenceHistoryLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ChangeCorrespondenceHistoryLoadSpan(changeCorrespondenceHistoryLoadSpan);
            }
        }

        /// <summary>
        /// Gets the LoadSpan for this object which describes what has been loaded
        /// and what hasn't.
        /// </summary>
        public ChangeCorrespondenceHistoryLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ChangeCorrespondenceHistoryLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        /// <summary>
        /// The date on which this history entry was created.
        /// </summary>
        public virtual System.DateTime CreatedDate
        {
            get
            {
                // A fill runs only for a stored object (not new), outside a load, and while this
                // field is still NotLoaded. New objects and values already set are returned as
                // held.
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
                {
                    // The Load flag is raised before Fill so this field is requested. LogLazyLoad
                    // fires only when the span had not asked for the field up front.
                    if (this.LoadSpan.CreatedDate.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.CreatedDate.Load = true;
                    }
                    // This cast throws if the runtime type is any subclass other than
                    // ChangeCorrespondenceHistory.
                    ChangeCorrespondenceHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory) this);
                }
                return createdDate;
            }
            set
            {
                // The editability check comes first, so a read-only object rejects the write
                // before any state or value changes.
                VerifyIsEditable();
                System.DateTime currValue = value;
                // Values written during a load are marked Loaded, not Dirty, so data from storage
                // never counts as an edit. Otherwise the field turns Dirty if it was never loaded
                // or the value differs. Writing an equal value to a Loaded field leaves it Loaded.
                if (IsLoading == true)
                {
                    this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded
                    || this.createdDate != currValue)
                {
                    this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }
                this.createdDate = currValue;
            }
        }

        /// <summary>
        /// The text of the change.
        /// </summary>
        public virtual string Entry
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Entry.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.Entry.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.Entry.Load = true;
                    }
                    ChangeCorrespondenceHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory) this);
                }
                return entry;
            }
            set
            {
                VerifyIsEditable();
                // Null becomes empty and whitespace is trimmed before comparing. With "abc"
                // loaded, assigning " abc " compares equal and stays Loaded.
                string currValue = null == value ? String.Empty : value.Trim();
                if (IsLoading == true)
                {
                    this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Entry.State == LoadSpanState.NotLoaded
                    || this.entry != currValue)
                {
                    this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                }
                this.entry = currValue;
            }
        }

        /// <summary>
        /// The number of the change that the correspondence entry is about.
        /// </summary>
        public virtual string ChangeNumber
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.ChangeNumber.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.ChangeNumber.Load = true;
                    }
                    ChangeCorrespondenceHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory) this);
                }
                return changeNumber;
            }
            set
            {
                VerifyIsEditable();
                string currValue = null == value ? String.Empty : value.Trim();
                if (IsLoading == true)
                {
                    this.LoadSpan.ChangeNumber.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded
                    || this.changeNumber != currValue)
                {
                    this.LoadSpan.ChangeNumber.SetState(LoadSpanState.Dirty);
                }
                this.changeNumber = currValue;
            }
        }

        /// <summary>
        /// An owner comment for which history is kept.
        /// </summary>
        public virtual Fenvolia.cSupport.Entities.SupportRepresentative Owner
        {
            get
            {
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.Owner.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.Owner.Load == false)
                    {
                        LogLazyLoad();
                        this.LoadSpan.Owner.Load = true;
                    }
                    ChangeCorrespondenceHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory) this);
                }
                // The getter never returns null. If no owner exists, an empty read-only
                // representative is created on the Owner sub-span.
                if (owner == null)
                {
                    owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    // Merge runs before SetLoadSpan so the new owner's load state is folded into
                    // this span before the owner is switched onto it.
                    this.LoadSpan.Owner.Merge(owner.LoadSpan);
                    owner.SetLoadSpan(this.LoadSpan.Owner);
                    owner.SetReadOnly();
                }
                return owner;
            }
            set
            {
                this.VerifyIsEditable();
                SupportRepresentative currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Owner.State == LoadSpanState.NotLoaded
                    || owner != currValue)
                {
                    this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
                }
                // Assigning null is allowed; the next read then replaces it with an empty
                // read-only representative.
                owner = currValue;
                if (owner != null)
                {
                    // This skips the merge when the owner already uses this sub-span, which avoids
                    // merging a span into itself.
                    if (!Object.ReferenceEquals(this.owner.LoadSpan, this.LoadSpan.Owner))
                    {
                        this.LoadSpan.Owner.Merge(owner.LoadSpan);
                        this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    }
                    // The assigned instance becomes read-only for every holder of it, not only
                    // through this entry.
                    owner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Sets the load span of the object
        /// </summary>
        /// <param name="loadSpan">The load span</param>
        internal void SetLoadSpan(ChangeCorrespondenceHistoryLoadSpan loadSpan)
        {
            // Unlike the constructor, the given span is stored as-is and so is shared with the
            // caller. Null is refused so LoadSpan stays usable.
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// This cascades only to an owner already created; it does not trigger a load to reach one.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (this.owner != null)
            {
                owner.SetReadOnly();
            }
        }
    }
}
