/*
 * Declares a typed list of EventLogEntry entities, paired with EventLogEntryLoadSpan through
 * EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class EventLogEntryCollection : EntityList<EventLogEntry, EventLogEntryLoadSpan>
    {
        public EventLogEntryCollection() : base() { }
    }
}
