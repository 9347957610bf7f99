using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemCustomNumberConfig object.
	/// </summary>
	public class ProblemCustomNumberConfigCollection : EntityList<ProblemCustomNumberConfig, ProblemCustomNumberConfigLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemCustomNumberConfigCollection()
        {
        }
	}
}
