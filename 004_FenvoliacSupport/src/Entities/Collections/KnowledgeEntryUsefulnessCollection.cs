using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the KnowledgeEntryUsefulness object.
	/// </summary>
	public class KnowledgeEntryUsefulnessCollection : EntityList<KnowledgeEntryUsefulness, KnowledgeEntryUsefulnessLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public KnowledgeEntryUsefulnessCollection()
        {
        }
	}
}
