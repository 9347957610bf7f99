/*
 * Holds the fields of a change work history record (created date, entry text, change number, time
 * worked and owning representative) and loads them lazily. Each property has its own state in a
 * ChangeWorkHistoryLoadSpan. A getter on an entity that is neither new nor loading, whose field is
 * still NotLoaded, calls ChangeWorkHistoryService.Fill with this instance and logs the first such
 * access. A setter calls VerifyIsEditable, then marks the field Loaded while IsLoading is set, or
 * Dirty when the field was unloaded or its value changes. The owner shares its load span with
 * LoadSpan.Owner, and SetReadOnly cascades to it.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    #region ChangeWorkHistoryBase Class

    public abstract class ChangeWorkHistoryBase : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistoryBase"/> class.
        /// </summary>
        public ChangeWorkHistoryBase()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistoryBase"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public ChangeWorkHistoryBase(int identifier)
            : this(identifier, null)
        {
        }

        #region Properties

        #region CreatedDate

        /// <summary>
        /// Starts at DateTime.MinValue, which a new entity returns until a value is set.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;

        public virtual DateTime CreatedDate
        {
            get
            {
                // New entities and reads during a fill skip lazy loading and return the field as
                // it is.
                if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State ==
                    LoadSpanState.NotLoaded)
                {
                    // The Load flag makes LogLazyLoad run once per field, while Fill is still
                    // called on every such read for as long as the state remains NotLoaded.
                    if (!LoadSpan.CreatedDate.Load)
                    {
                        LogLazyLoad();

                        // Uses the field directly; the constructor always assigns it, so it is the
                        // same object LoadSpan returns.
                        loadSpan.CreatedDate.Load = true;
                    }
                    ChangeWorkHistoryService.Fill(this as ChangeWorkHistory);
                }
                return createdDate;
            }
            set
            {
                VerifyIsEditable();

                DateTime dateTimeValue = value;

                if (IsLoading)
                {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else
                {
                    // Example: a Loaded field holding 30 stays Loaded when set to 30 again and
                    // becomes Dirty when set to 45; a field still NotLoaded turns Dirty even when
                    // the new value matches the default.
                    if (LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded ||
                            createdDate != dateTimeValue)
                    {
                        LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                    }
                }
                createdDate = dateTimeValue;
            }
        }
        #endregion

        #region Entry

        protected string entry = string.Empty;

        public virtual string Entry
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Entry.State ==
                    LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Entry.Load)
                    {
                        LogLazyLoad();

                        loadSpan.Entry.Load = true;
                    }
                    ChangeWorkHistoryService.Fill(this as ChangeWorkHistory);
                }
                return entry;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes an empty string and other values are trimmed, so " CH-1 " is stored
                // as "CH-1"; the dirty check compares the trimmed text, so re-setting "abc" with
                // padding does not mark it Dirty.
                string stringValue = (value != null ? value.Trim() : string.Empty);

                if (IsLoading)
                {
                    LoadSpan.Entry.SetState(LoadSpanState.Loaded);
                }
                else
                {
                    if (LoadSpan.Entry.State == LoadSpanState.NotLoaded ||
                            entry != stringValue)
                    {
                        LoadSpan.Entry.SetState(LoadSpanState.Dirty);
                    }
                }
                entry = stringValue;
            }
        }
        #endregion

        #region ChangeNumber

        protected string changeNumber = string.Empty;

        public virtual string ChangeNumber
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ChangeNumber.State ==
                    LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.ChangeNumber.Load)
                    {
                        LogLazyLoad();

                        loadSpan.ChangeNumber.Load = true;
                    }
                    ChangeWorkHistoryService.Fill(this as ChangeWorkHistory);
                }
                return changeNumber;
            }
            set
            {
                VerifyIsEditable();

                string stringValue = (value != null ? value.Trim() : string.Empty);

                if (IsLoading)
                {
                    LoadSpan.ChangeNumber.SetState(LoadSpanState.Loaded);
                }
                else
                {
                    if (LoadSpan.ChangeNumber.State == LoadSpanState.NotLoaded ||
                            changeNumber != stringValue)
                    {
                        LoadSpan.ChangeNumber.SetState(LoadSpanState.Dirty);
                    }
                }
                changeNumber = stringValue;
            }
        }
        #endregion

        #region TimeWorked

        /// <summary>
        /// Defaults to 0 until set or filled.
        /// </summary>
        protected int timeWorked;

        public virtual int TimeWorked
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.TimeWorked.State ==
                    LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.TimeWorked.Load)
                    {
                        LogLazyLoad();

                        loadSpan.TimeWorked.Load = true;
                    }
                    ChangeWorkHistoryService.Fill(this as ChangeWorkHistory);
                }
                return timeWorked;
            }
            set
            {
                VerifyIsEditable();

                int intValue = value;

                if (IsLoading)
                {
                    LoadSpan.TimeWorked.SetState(LoadSpanState.Loaded);
                }
                else
                {
                    if (LoadSpan.TimeWorked.State == LoadSpanState.NotLoaded ||
                            timeWorked != intValue)
                    {
                        LoadSpan.TimeWorked.SetState(LoadSpanState.Dirty);
                    }
                }
                timeWorked = intValue;
            }
        }
        #endregion
        #region Owner

        protected SupportRepresentative owner;

        public virtual SupportRepresentative Owner
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Owner.State ==
                    LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Owner.Load)
                    {
                        LogLazyLoad();

                        LoadSpan.Owner.Load = true;
                    }
                    ChangeWorkHistoryService.Fill(this as ChangeWorkHistory);
                }
                // Never returns null: a missing owner is replaced by a read-only placeholder whose
                // span is merged into LoadSpan.Owner and then shared with it.
                if (owner == null)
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

                SupportRepresentative ownerValue = value;

                if (IsLoading)
                {
                    LoadSpan.Owner.SetState(LoadSpanState.Loaded);
                }
                else
                {
                    // The != comparison on SupportRepresentative decides whether the owner
                    // changed; null is accepted and stored.
                    if (LoadSpan.Owner.State == LoadSpanState.NotLoaded ||
                            owner != ownerValue)
                    {
                        LoadSpan.Owner.SetState(LoadSpanState.Dirty);
                    }
                }
                owner = ownerValue;

                // Assigning null stores null, but the next getter call replaces it with a
                // placeholder.
                if (owner != null)
                {
                    // merge the loadspans for proper tracking
                    if (owner.LoadSpan != LoadSpan.Owner)
                    {
                        // The owner's own span is first merged into LoadSpan.Owner, then the owner
                        // is switched to use that shared instance, so later state changes on
                        // either side are seen by both.
                        LoadSpan.Owner.Merge(owner.LoadSpan);

                        owner.SetLoadSpan(LoadSpan.Owner);
                    }

                    owner.SetReadOnly();
                }
            }
        }
        #endregion
        #region LoadSpan
        private Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan loadSpan;
        public Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan LoadSpan
        {
            get
            {
                // Fallback creation; the constructors already assign the field, and SetLoadSpan
                // rejects null.
                if (loadSpan == null)
                {
                    loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan(false);
                }
                return loadSpan;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeWorkHistoryBase"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="changeWorkHistoryLoadSpan">The change work history load span.</param>
        public ChangeWorkHistoryBase(int identifier,
            Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan changeWorkHistoryLoadSpan) : base(identifier)
        {
            // A null span gives a fresh one built with false; otherwise a new span is built from
            // the one passed, so this entity does not hold the caller's instance.
            if (changeWorkHistoryLoadSpan == null)
            {
                loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan(false);
            }
            else
            {
                loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan(changeWorkHistoryLoadSpan);
            }
        }

        /// <summary>
        /// Sets the load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ChangeWorkHistoryLoadSpan loadSpan)
        {
            // Unlike the constructor, SetLoadSpan stores the given instance itself, so the caller
            // and this entity share it afterwards; rejecting null keeps the field set.
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }
        #endregion

        #endregion

        #region Internal / Private Methods

        /// <summary>
        /// Sets the read only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // Uses the field, not the property, so a read-only cascade neither triggers lazy
            // loading nor creates a placeholder owner.
            if (owner != null)
            {
                owner.SetReadOnly();
            }
        }

        #endregion

    }

    #endregion

}
