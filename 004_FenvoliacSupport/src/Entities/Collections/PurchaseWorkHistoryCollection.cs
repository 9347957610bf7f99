using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseWorkHistory object.
	/// </summary>
	public class PurchaseWorkHistoryCollection : EntityList<PurchaseWorkHistory, PurchaseWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseWorkHistoryCollection()
        {
        }
	}
}
