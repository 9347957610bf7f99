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
    /// Provides the generated template for managing ChangeCustomerWorkHistory business components.
    /// </summary>
    public abstract class ChangeCustomerWorkHistoryBase : EntityBase
    {
        /// <summary>
        /// Defines whether the customer work history was system created.
        /// </summary>
        protected bool isSystemCreated = false;

        /// <summary>
        /// An owner comment for which history is kept.
        /// </summary>
        protected SupportRepresentative owner;

        /// <summary>
        /// Tracks, for each field, whether it is NotLoaded, Loaded or Dirty, and whether it was
        /// requested. It is replaced wholesale by SetLoadSpan.
        /// </summary>
        private ChangeCustomerWorkHistoryLoadSpan loadSpan;

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomerWorkHistoryBase class.
        /// </summary>
        public ChangeCustomerWorkHistoryBase()
            : this(0)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ChangeCustomerWorkHistoryBase class loading
        /// its values from a data source based on its identifier.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        public ChangeCustomerWorkHistoryBase(int identifier)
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
        /// Instantiates a new instance of the ChangeCustomerWorkHistoryBase class
        /// and loads its values from a data source.
        /// </summary>
        /// <param name="identifier">A unique identifier used to load the
        /// object.</param>
        /// <param name="changeCustomerWorkHistoryLoadSpan">A load span describing what values should be loaded from the data source and
        /// which ones were already loaded.</param>
        public ChangeCustomerWorkHistoryBase(int identifier, ChangeCustomerWorkHistoryLoadSpan changeCustomerWorkHistoryLoadSpan)
            : base(identifier)
        {
            // A null argument falls back to a fresh span. A supplied span is used to build a new
            // one rather than being stored directly.
            if (changeCustomerWorkHistoryLoadSpan == null)
            {
                this.loadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
            }
            else
            {
                this.loadSpan = new ChangeCustomerWorkHistoryLoadSpan(changeCustomerWorkHistoryLoadSpan);
            }
        }

        /// <summary>
        /// Gets the LoadSpan for this object which describes what has been loaded
        /// and what hasn't.
        /// </summary>
        public ChangeCustomerWorkHistoryLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new ChangeCustomerWorkHistoryLoadSpan(false);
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
                // A lazy fill happens only on a stored object, outside a load, and while this
                // field is NotLoaded. A new entity just returns its current value.
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
                {
                    // Raising Load before Fill makes the fill include this field. The lazy-load
                    // log entry is written only when the field had not been requested beforehand.
                    if (this.LoadSpan.CreatedDate.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.CreatedDate.Load = true;
                    }
                    // This cast throws for any runtime type other than ChangeCustomerWorkHistory
                    // or its subclasses.
                    ChangeCustomerWorkHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory) this);
                }
                return createdDate;
            }
            set
            {
                // A read-only object throws here, before the value or its load state is touched.
                VerifyIsEditable();
                System.DateTime currValue = value;
                // During a load the field becomes Loaded, so storage values are not treated as
                // edits. After that, a write marks it Dirty when it was never loaded or the value
                // changes. Rewriting the same value keeps Loaded.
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
                    ChangeCustomerWorkHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory) this);
                }
                return entry;
            }
            set
            {
                VerifyIsEditable();
                // Null is stored as empty and text is trimmed, so "  x" and "x" count as the same
                // value.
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
                    ChangeCustomerWorkHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory) this);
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
        /// Defines whether the customer work history was system created.
        /// </summary>
        public virtual bool IsSystemCreated
        {
            get
            {
                // This follows the same lazy-fill rule as the other fields. The default false is
                // returned for new objects.
                if (IsLoading == false && this.IsNew == false && this.LoadSpan.IsSystemCreated.State == LoadSpanState.NotLoaded)
                {
                    if (this.LoadSpan.IsSystemCreated.Load == false)
                    {
                        LogLazyLoad();
                        this.loadSpan.IsSystemCreated.Load = true;
                    }
                    ChangeCustomerWorkHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory) this);
                }
                return isSystemCreated;
            }
            set
            {
                VerifyIsEditable();
                bool currValue = value;
                if (IsLoading == true)
                {
                    this.LoadSpan.IsSystemCreated.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.IsSystemCreated.State == LoadSpanState.NotLoaded
                    || this.isSystemCreated != currValue)
                {
                    this.LoadSpan.IsSystemCreated.SetState(LoadSpanState.Dirty);
                }
                this.isSystemCreated = currValue;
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
                    ChangeCustomerWorkHistoryService.Fill((Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory) this);
                }
                // Reading Owner never yields null. A placeholder representative is made, bound to
                // the Owner sub-span and locked read-only.
                if (owner == null)
                {
                    owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    // The placeholder's span state is merged in before it is switched to this
                    // sub-span, so nothing it recorded is lost.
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
                // Null may be stored, but the getter swaps in a read-only placeholder on the next
                // read.
                owner = currValue;
                if (owner != null)
                {
                    // When the owner already points at this sub-span, merging is skipped to avoid
                    // merging a span with itself.
                    if (!Object.ReferenceEquals(this.owner.LoadSpan, this.LoadSpan.Owner))
                    {
                        this.LoadSpan.Owner.Merge(owner.LoadSpan);
                        this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    }
                    // The owner is locked read-only, and this affects every other reference to the
                    // same instance.
                    owner.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Sets the load span of the object
        /// </summary>
        /// <param name="loadSpan">The load span</param>
        internal void SetLoadSpan(ChangeCustomerWorkHistoryLoadSpan loadSpan)
        {
            // The span is stored by reference, not rebuilt as in the constructor. Null is rejected
            // to keep a span always present.
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// The read-only state reaches the owner only if one has already been created; no load is
        /// triggered.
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
