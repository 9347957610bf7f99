using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the EudPortalComponent object.
	/// </summary>
	public class EudPortalComponentCollection : EntityList<EudPortalComponent, EudPortalComponentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public EudPortalComponentCollection()
        {
        }
	}
}
