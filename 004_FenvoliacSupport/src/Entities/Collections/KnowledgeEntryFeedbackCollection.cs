using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the KnowledgeEntryFeedback object.
	/// </summary>
	public class KnowledgeEntryFeedbackCollection : EntityList<KnowledgeEntryFeedback, KnowledgeEntryFeedbackLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public KnowledgeEntryFeedbackCollection()
        {
        }
	}
}
