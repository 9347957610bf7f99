/*
 * Declares a typed list of KnowledgeEntryAuditHistory entities, paired with
 * KnowledgeEntryAuditHistoryLoadSpan through EntityList, with only a parameterless constructor.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class KnowledgeEntryAuditHistoryCollection : EntityList<KnowledgeEntryAuditHistory, KnowledgeEntryAuditHistoryLoadSpan>
    {
        public KnowledgeEntryAuditHistoryCollection() : base() { }
    }
}
