using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Purchase object.
	/// </summary>
	public class PurchaseCollection : EntityList<Purchase, PurchaseLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCollection()
        {
        }
	}
}
