/*
 * Declares a typed list of IncidentTemplate entities, paired with IncidentTemplateLoadSpan through
 * EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class IncidentTemplateCollection : EntityList<IncidentTemplate, IncidentTemplateLoadSpan>
    {
        public IncidentTemplateCollection() : base() { }
    }
}
