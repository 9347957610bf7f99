using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseProduct object.
	/// </summary>
	public class PurchaseProductCollection : EntityList<PurchaseProduct, PurchaseProductLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseProductCollection()
        {
        }
	}
}
