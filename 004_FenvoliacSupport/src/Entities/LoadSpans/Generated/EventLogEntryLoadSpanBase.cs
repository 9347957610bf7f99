/*
 * Generated base for the event log entry span, with one lazily created request flag each for Date,
 * Type, Source, EventID and Entry. The copy constructor clones the flags, and LoadProperties and
 * IsBaseDirty aggregate the five. Merge ORs another span's requests and then adopts its states,
 * and LoadAllProperties requests all five. The derived EventLogEntryLoadSpan calls each of these
 * through base.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class EventLogEntryLoadSpanBase : LoadSpanBase
    {
        #region - Public Members -
        /// <summary>
        /// Starts from an empty span, then copies the span's own Load flag and the five field flags
        /// from the source.
        /// </summary>
        protected EventLogEntryLoadSpanBase(EventLogEntryLoadSpanBase loadSpan) : this(false, null)
        {
            Load = loadSpan.Load;
            Date.Load = loadSpan.Date.Load;
            Type.Load = loadSpan.Type.Load;
            Source.Load = loadSpan.Source.Load;
            EventID.Load = loadSpan.EventID.Load;
            Entry.Load = loadSpan.Entry.Load;
        }

        /// <summary>
        /// Forwards the load-all choice and the owning span to LoadSpanBase.
        /// </summary>
        protected EventLogEntryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Created on first read with this span as owner; the other four properties follow the same
        /// pattern.
        /// </summary>
        public LoadSpanProperty Date
        {
            get
            {
                if (date == null)
                {
                    date = new LoadSpanProperty(this);
                }
                return date;
            }
        }

        private LoadSpanProperty date;
        /// <summary>
        /// Inside this class the bare name Type refers to this property rather than System.Type, so
        /// code here that needs System.Type must qualify it.
        /// </summary>
        public LoadSpanProperty Type
        {
            get
            {
                if (type == null)
                {
                    type = new LoadSpanProperty(this);
                }
                return type;
            }
        }

        private LoadSpanProperty type;
        public LoadSpanProperty Source
        {
            get
            {
                if (source == null)
                {
                    source = new LoadSpanProperty(this);
                }
                return source;
            }
        }

        private LoadSpanProperty source;
        public LoadSpanProperty EventID
        {
            get
            {
                if (eventID == null)
                {
                    eventID = new LoadSpanProperty(this);
                }
                return eventID;
            }
        }

        private LoadSpanProperty eventID;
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
        #endregion

        #region - Internal Members -
        /// <summary>
        /// True when any of the five is requested, stopping at the first one found.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return
                    Date.Load ||
                    Type.Load ||
                    Source.Load ||
                    EventID.Load ||
                    Entry.Load ;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any of the five reports LoadSpanState.Dirty.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return
                    (Date.State.Equals(LoadSpanState.Dirty)) ||
                    (Type.State.Equals(LoadSpanState.Dirty)) ||
                    (Source.State.Equals(LoadSpanState.Dirty)) ||
                    (EventID.State.Equals(LoadSpanState.Dirty)) ||
                    (Entry.State.Equals(LoadSpanState.Dirty)) ;
            }
        }
        /// <summary>
        /// Two passes: the request flags are ORed (Entry true here and false there stays true),
        /// then each state is set from the other span.
        /// </summary>
        internal virtual void Merge(EventLogEntryLoadSpan loadSpan)
        {
            Date.Load = Date.Load || loadSpan.Date.Load;
            Type.Load = Type.Load || loadSpan.Type.Load;
            Source.Load = Source.Load || loadSpan.Source.Load;
            EventID.Load = EventID.Load || loadSpan.EventID.Load;
            Entry.Load = Entry.Load || loadSpan.Entry.Load;

            Date.SetState(loadSpan.Date.State);
            Type.SetState(loadSpan.Type.State);
            Source.SetState(loadSpan.Source.State);
            EventID.SetState(loadSpan.EventID.State);
            Entry.SetState(loadSpan.Entry.State);
        }

        /// <summary>
        /// Requests all five fields.
        /// </summary>
        public override void LoadAllProperties()
        {
            Date.Load = true;
            Type.Load = true;
            Source.Load = true;
            EventID.Load = true;
            Entry.Load = true;
        }
        #endregion
    }
}
