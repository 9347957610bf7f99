using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    /// <summary>
    /// Entity list of IncidentSLAHistory items that adds nothing to EntityList.
    /// </summary>
    public class IncidentSLAHistoryCollection : EntityList<IncidentSLAHistory, IncidentSLAHistoryLoadSpan>
    {
        public IncidentSLAHistoryCollection() : base() { }
    }
}
