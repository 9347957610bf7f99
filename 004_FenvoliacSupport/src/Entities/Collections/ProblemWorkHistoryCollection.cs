using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemWorkHistory object.
	/// </summary>
	public class ProblemWorkHistoryCollection : EntityList<ProblemWorkHistory, ProblemWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemWorkHistoryCollection()
        {
        }
	}
}
