using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the FrequentlyAskedQuestionTopic object.
	/// </summary>
	public class FrequentlyAskedQuestionTopicCollection : EntityList<FrequentlyAskedQuestionTopic, FrequentlyAskedQuestionTopicLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public FrequentlyAskedQuestionTopicCollection()
        {
        }
	}
}
