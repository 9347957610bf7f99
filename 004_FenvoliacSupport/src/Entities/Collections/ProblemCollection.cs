using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Problem object.
	/// </summary>
	public class ProblemCollection : EntityList<Problem, ProblemLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemCollection()
        {
        }
	}
}
