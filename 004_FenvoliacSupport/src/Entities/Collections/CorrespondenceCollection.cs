using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Correspondence object.
	/// </summary>
	public class CorrespondenceCollection : EntityList<Correspondence, CorrespondenceLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CorrespondenceCollection()
        {
        }
	}
}
