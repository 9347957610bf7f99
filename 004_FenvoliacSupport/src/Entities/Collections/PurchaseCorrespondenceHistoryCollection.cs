using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseCorrespondenceHistory object.
	/// </summary>
	public class PurchaseCorrespondenceHistoryCollection : EntityList<PurchaseCorrespondenceHistory, PurchaseCorrespondenceHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCorrespondenceHistoryCollection()
        {
        }
	}
}
