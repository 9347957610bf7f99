using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the MobileSearch object.
	/// </summary>
	public class MobileSearchCollection : EntityList<MobileSearch, MobileSearchLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public MobileSearchCollection()
        {
        }
	}
}
