using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseCustomNumberConfig object.
	/// </summary>
	public class PurchaseCustomNumberConfigCollection : EntityList<PurchaseCustomNumberConfig, PurchaseCustomNumberConfigLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCustomNumberConfigCollection()
        {
        }
	}
}
