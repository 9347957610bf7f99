using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ProblemConfiguration object.
	/// </summary>
	public class ProblemConfigurationCollection : EntityList<ProblemConfiguration, ProblemConfigurationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProblemConfigurationCollection()
        {
        }
	}
}
