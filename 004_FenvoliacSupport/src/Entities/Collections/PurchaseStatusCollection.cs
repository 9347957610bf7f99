using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseStatus object.
	/// </summary>
	public class PurchaseStatusCollection : EntityList<PurchaseStatus, PurchaseStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseStatusCollection()
        {
        }
	}
}
