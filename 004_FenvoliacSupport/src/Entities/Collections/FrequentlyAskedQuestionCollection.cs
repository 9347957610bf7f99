using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the FrequentlyAskedQuestion object.
	/// </summary>
	public class FrequentlyAskedQuestionCollection : EntityList<FrequentlyAskedQuestion, FrequentlyAskedQuestionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public FrequentlyAskedQuestionCollection()
        {
        }
	}
}
