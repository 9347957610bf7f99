using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PortalComponent object.
	/// </summary>
	public class PortalComponentCollection : EntityList<PortalComponent, PortalComponentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PortalComponentCollection()
        {
        }
	}
}
