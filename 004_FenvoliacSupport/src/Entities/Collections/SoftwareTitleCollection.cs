using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the SoftwareTitle object.
	/// </summary>
	public class SoftwareTitleCollection : EntityList<SoftwareTitle, SoftwareTitleLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public SoftwareTitleCollection()
        {
        }
	}
}
