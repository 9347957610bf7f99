using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the FAQAuditHistory object.
	/// </summary>
	public class FAQAuditHistoryCollection : EntityList<FAQAuditHistory, FAQAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public FAQAuditHistoryCollection()
        {
        }
	}
}
