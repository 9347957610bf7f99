using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Impact object.
	/// </summary>
	public class ImpactCollection : EntityList<Impact, ImpactLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImpactCollection()
        {
        }
	}
}
