/*
 * Event log record entity built on the lazily filled EventLogEntryBase. It adds constructors that
 * supply a load span, an explicit conversion from the web service entry type, and a ToString that
 * yields the message text.
 */
namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Information about an event in the system written to the event log.
    /// </summary>
    public class EventLogEntry : Fenvolia.cSupport.Entities.Generated.EventLogEntryBase
    {
        #region INITIALIZERS

        public EventLogEntry()
            : base(0)
        {
        }

        /// <summary>
        /// Passes a fresh span built with false; the base constructor then builds its own span from
        /// it, so it keeps no reference to the argument.
        /// </summary>
        public EventLogEntry(int identifier)
            : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan(false))
        {
        }

        public EventLogEntry(
            int identifier,
            Fenvolia.cSupport.Entities.LoadSpans.EventLogEntryLoadSpan eventLogEntryLoadSpan)
            : base(identifier, eventLogEntryLoadSpan)
        {
        }

        #endregion GENERATED INITIALIZERS

        #region CONVERSION

        /// <summary>
        /// Explicitly converts to a <see cref="EventLogEntry"/>.
        /// </summary>
        public static explicit operator EventLogEntry(
            Fenvolia.cSupport.WebServices.Entities.EventLogEntry webServiceEventLogEntry)
        {

            // Each initializer runs a base setter, so VerifyIsEditable runs and strings are
            // trimmed, with null becoming empty. A null argument throws NullReferenceException on
            // the first property read.
            return new EventLogEntry(webServiceEventLogEntry.Identifier)
                {
                    Date = webServiceEventLogEntry.Date,
                    Type = webServiceEventLogEntry.Type,
                    Source = webServiceEventLogEntry.Source,
                    EventID = webServiceEventLogEntry.EventID,
                    Entry = webServiceEventLogEntry.Entry
                };
        }
        #endregion CONVERSION

        #region MISCELLANEOUS

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        public override string ToString()
        {
            // Reading Entry may trigger a service Fill when the entity is neither new nor loading
            // and its Entry span is NotLoaded.
            return Entry;
        }
        #endregion GENERATED MISCELLANEOUS
    }
}
