using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemCorrespondenceHistory object.
	/// </summary>
	public class ProblemCorrespondenceHistoryCollection : EntityList<ProblemCorrespondenceHistory, ProblemCorrespondenceHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemCorrespondenceHistoryCollection()
        {
        }
	}
}
