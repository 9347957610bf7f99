/*
 * Generated base for incident approval-history load spans, with three plain flags and one nested
 * support-representative span, Owner. Children are created lazily on first read. The copy
 * constructor copies flags and deep-copies Owner only when it is loaded. Merge ORs the flags,
 * merges a loaded incoming Owner and then copies all four states. LoadAllProperties sets the four
 * top-level flags.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class IncidentApprovalHistoryLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty createdDate;
        private LoadSpanProperty entry;
        private LoadSpanProperty incidentNumber;
        /// <summary>
        /// Null until read or copied from a loaded source Owner.
        /// </summary>
        private SupportRepresentativeLoadSpan owner;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts blank through this(false, null), then copies the source's Load flag and each
        /// plain flag, but no states.
        /// </summary>
        protected IncidentApprovalHistoryLoadSpanBase(IncidentApprovalHistoryLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            CreatedDate.Load = loadSpan.CreatedDate.Load;
            Entry.Load = loadSpan.Entry.Load;
            IncidentNumber.Load = loadSpan.IncidentNumber.Load;

            // Reading loadSpan.Owner creates an empty owner on the source if none exists; only a
            // loaded one is copied here.
            if (loadSpan.Owner.Load)
            {
                owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }


        }

        /// <summary>
        /// Used by the lazy getters of spans that hold this one as a child, and by the derived
        /// constructors.
        /// </summary>
        protected IncidentApprovalHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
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

        public SupportRepresentativeLoadSpan Owner 
        { 
            get 
            { 
                if(owner == null) 
                { 
                    // Created with this span as its instantiating span and nothing loaded.
                    owner = new SupportRepresentativeLoadSpan(false, this); 
                } 
 
                return owner; 
            } 
        } 
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // Evaluated left to right and stopping at the first true, so Owner is read only if no
            // plain flag is set.
            get { return CreatedDate.Load || Entry.Load || IncidentNumber.Load || Owner.Load; }
        }

        internal bool IsBaseDirty
        {
            // Dirty when any plain child or Owner reports LoadSpanState.Dirty.
            get { return CreatedDate.State.Equals (LoadSpanState.Dirty) || Entry.State.Equals (LoadSpanState.Dirty) || IncidentNumber.State.Equals (LoadSpanState.Dirty) || Owner.State.Equals(LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(IncidentApprovalHistoryLoadSpan loadSpan)
        {
            // For example, IncidentNumber true here and false incoming stays true.
            CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
            Entry.Load = Entry.Load || loadSpan.Entry.Load;
            IncidentNumber.Load = IncidentNumber.Load || loadSpan.IncidentNumber.Load;

            // A loaded incoming Owner is merged recursively; an unloaded one changes nothing here
            // except Owner's state below.
            if (loadSpan.Owner.Load)
            {
                Owner.Merge(loadSpan.Owner);
            }

            // States are copied last, for all four children, from the incoming span.
            CreatedDate.SetState(loadSpan.CreatedDate.State);
            Entry.SetState(loadSpan.Entry.State);
            IncidentNumber.SetState(loadSpan.IncidentNumber.State);
            Owner.SetState(loadSpan.Owner.State);
        }

        public override void LoadAllProperties()
        {
            CreatedDate.Load = true;
            Entry.Load = true;
            IncidentNumber.Load = true;
            // Sets only Owner's own flag, leaving the representative's properties as they were.
            Owner.Load = true;
        }
        #endregion
    }
}
