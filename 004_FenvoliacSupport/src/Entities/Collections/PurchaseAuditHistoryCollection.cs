using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseAuditHistory object.
	/// </summary>
	public class PurchaseAuditHistoryCollection : EntityList<PurchaseAuditHistory, PurchaseAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseAuditHistoryCollection()
        {
        }
	}
}
