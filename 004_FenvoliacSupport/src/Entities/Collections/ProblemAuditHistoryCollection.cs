using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemAuditHistory object.
	/// </summary>
	public class ProblemAuditHistoryCollection : EntityList<ProblemAuditHistory, ProblemAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemAuditHistoryCollection()
        {
        }
	}
}
