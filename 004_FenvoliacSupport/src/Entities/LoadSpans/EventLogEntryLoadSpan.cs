/*
 * Concrete event log entry span over the generated base, whose five properties are Date, Type,
 * Source, EventID and Entry. The copy constructor, LoadProperties, IsDirty, Merge and
 * LoadAllProperties each run the generated logic and then list those same five properties again.
 * For those properties the results match the base's.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class EventLogEntryLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.EventLogEntryLoadSpanBase
    {
        #region - Public Members -
        public EventLogEntryLoadSpan() : this(false, null)
        {
        }

        public EventLogEntryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
        }

        internal EventLogEntryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// The base copies the span's own Load and the five flags; they are then set from the
        /// source again here.
        /// </summary>
        internal EventLogEntryLoadSpan(EventLogEntryLoadSpan loadSpan) : base(loadSpan)
        {
            Date.Load = loadSpan.Date.Load;
            Type.Load = loadSpan.Type.Load;
            Source.Load = loadSpan.Source.Load;
            EventID.Load = loadSpan.EventID.Load;
            Entry.Load = loadSpan.Entry.Load;
        }
        #endregion

        #region - Properties -
        #endregion

        #region - Internal Members -
        /// <summary>
        /// True when any of the five properties is requested; the base check covers the same five.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return
                    base.LoadProperties ||
                    Date.Load ||
                    Type.Load ||
                    Source.Load ||
                    EventID.Load ||
                    Entry.Load;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any of the five properties is in the Dirty state.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    base.IsBaseDirty ||
                        (Date.State.Equals(LoadSpanState.Dirty)) ||
                        (Type.State.Equals(LoadSpanState.Dirty)) ||
                        (Source.State.Equals(LoadSpanState.Dirty)) ||
                        (EventID.State.Equals(LoadSpanState.Dirty)) ||
                        (Entry.State.Equals(LoadSpanState.Dirty));
            }
        }
        private bool IsBaseDirty
        {
            get { return true; }
        }
        /// <summary>
        /// After the base merge, which ORs the flags and then takes the other span's states, each
        /// flag is ORed again, and a second OR leaves it unchanged. Example: Date.Load false here
        /// and true there gives true after either step.
        /// </summary>
        internal override void Merge(EventLogEntryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            Date.Load = Date.Load || loadSpan.Date.Load;
            Type.Load = Type.Load || loadSpan.Type.Load;
            Source.Load = Source.Load || loadSpan.Source.Load;
            EventID.Load = EventID.Load || loadSpan.EventID.Load;
            Entry.Load = Entry.Load || loadSpan.Entry.Load;
        }

        /// <summary>
        /// Sets the five flags through the base call and then directly.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            Date.Load = true;
            Type.Load = true;
            Source.Load = true;
            EventID.Load = true;
            Entry.Load = true;
        }
        #endregion
    }
}
