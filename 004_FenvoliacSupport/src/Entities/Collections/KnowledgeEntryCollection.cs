/*
 * Declares a typed list of KnowledgeEntry entities, paired with KnowledgeEntryLoadSpan through
 * EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class KnowledgeEntryCollection : EntityList<KnowledgeEntry, KnowledgeEntryLoadSpan>
    {
        public KnowledgeEntryCollection() : base() { }
    }
}
