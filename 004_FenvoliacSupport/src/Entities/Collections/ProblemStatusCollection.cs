using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemStatus object.
	/// </summary>
	public class ProblemStatusCollection : EntityList<ProblemStatus, ProblemStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemStatusCollection()
        {
        }
	}
}
