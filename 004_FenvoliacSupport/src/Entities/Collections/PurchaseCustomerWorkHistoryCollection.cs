using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseCustomerWorkHistory object.
	/// </summary>
	public class PurchaseCustomerWorkHistoryCollection : EntityList<PurchaseCustomerWorkHistory, PurchaseCustomerWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCustomerWorkHistoryCollection()
        {
        }
	}
}
