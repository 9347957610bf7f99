/*
 * Generated base for the work history span, holding Load flags for CreatedDate, Entry,
 * IncidentNumber and IsSystemCreated plus a nested SupportRepresentativeLoadSpan for Owner, each
 * created on first access. The copy constructor copies flags and clones Owner only when it was
 * requested. LoadProperties and IsBaseDirty aggregate the five members, Merge ORs flags and then
 * takes the other span's states, and LoadAllProperties sets every flag. The derived
 * CustomerWorkHistoryLoadSpan overrides these and calls back into them.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class CustomerWorkHistoryLoadSpanBase : LoadSpanBase
    {
        #region - Public Members -
        /// <summary>
        /// Starts from an empty span through this(false, null), so no instantiator is recorded for
        /// the copy, then copies the span's own Load and each member flag.
        /// </summary>
        protected CustomerWorkHistoryLoadSpanBase(CustomerWorkHistoryLoadSpanBase loadSpan) : this(false, null)
        {
            Load = loadSpan.Load;
            CreatedDate.Load = loadSpan.CreatedDate.Load;
            Entry.Load = loadSpan.Entry.Load;
            IncidentNumber.Load = loadSpan.IncidentNumber.Load;
            IsSystemCreated.Load = loadSpan.IsSystemCreated.Load;
            // Owner is cloned only when requested; otherwise it stays null and the getter creates
            // an empty one later.
            if (loadSpan.Owner.Load)
            {
                owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }
        }

        /// <summary>
        /// Passes the load-all choice and the owning span to LoadSpanBase.
        /// </summary>
        protected CustomerWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// This property and the ones below are created on first read with this span as owner.
        /// </summary>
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

        private LoadSpanProperty createdDate;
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

        private LoadSpanProperty entry;
        public LoadSpanProperty IncidentNumber
        {
            get
            {
                if (incidentNumber == null)
                {
                    incidentNumber = new LoadSpanProperty(this);
                }
                return incidentNumber;
            }
        }

        private LoadSpanProperty incidentNumber;
        public LoadSpanProperty IsSystemCreated
        {
            get
            {
                if (isSystemCreated == null)
                {
                    isSystemCreated = new LoadSpanProperty(this);
                }
                return isSystemCreated;
            }
        }

        private LoadSpanProperty isSystemCreated;
        /// <summary>
        /// Nested span for the owner, created unrequested with this span as instantiator.
        /// </summary>
        public SupportRepresentativeLoadSpan Owner
        {
            get
            {
                if (owner == null)
                {
                    owner = new SupportRepresentativeLoadSpan(false, this);
                }
                return owner;
            }
        }

        private SupportRepresentativeLoadSpan owner;
        #endregion

        #region - Internal Members -
        /// <summary>
        /// True as soon as any member is requested; the check goes through the getters and so
        /// creates each member it reaches that is still missing.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return
                    CreatedDate.Load ||
                    Entry.Load ||
                    IncidentNumber.Load ||
                    IsSystemCreated.Load ||
                    Owner.Load ;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any member's state equals LoadSpanState.Dirty.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return
                    (CreatedDate.State.Equals(LoadSpanState.Dirty)) ||
                    (Entry.State.Equals(LoadSpanState.Dirty)) ||
                    (IncidentNumber.State.Equals(LoadSpanState.Dirty)) ||
                    (IsSystemCreated.State.Equals(LoadSpanState.Dirty)) ||
                    (Owner.State.Equals(LoadSpanState.Dirty)) ;
            }
        }
        /// <summary>
        /// Request flags are ORed, so nothing requested on either side is lost. Owner is merged
        /// only when the other span requested it, then every state, Owner's included, is taken from
        /// the other span.
        /// </summary>
        internal virtual void Merge(CustomerWorkHistoryLoadSpan loadSpan)
        {
            CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
            Entry.Load = Entry.Load || loadSpan.Entry.Load;
            IncidentNumber.Load = IncidentNumber.Load || loadSpan.IncidentNumber.Load;
            IsSystemCreated.Load = IsSystemCreated.Load || loadSpan.IsSystemCreated.Load;
            if (loadSpan.Owner.Load)
            {
                Owner.Merge(loadSpan.Owner);
            }

            CreatedDate.SetState(loadSpan.CreatedDate.State);
            Entry.SetState(loadSpan.Entry.State);
            IncidentNumber.SetState(loadSpan.IncidentNumber.State);
            IsSystemCreated.SetState(loadSpan.IsSystemCreated.State);
            Owner.SetState(loadSpan.Owner.State);
        }

        /// <summary>
        /// Sets Load on each member, Owner included, without calling LoadAllProperties on Owner.
        /// </summary>
        public override void LoadAllProperties()
        {
            CreatedDate.Load = true;
            Entry.Load = true;
            IncidentNumber.Load = true;
            IsSystemCreated.Load = true;
            Owner.Load = true;
        }
        #endregion
    }
}
