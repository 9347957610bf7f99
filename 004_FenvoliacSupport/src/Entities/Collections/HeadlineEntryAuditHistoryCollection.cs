using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the HeadlineEntryAuditHistory object.
	/// </summary>
	public class HeadlineEntryAuditHistoryCollection : EntityList<HeadlineEntryAuditHistory, HeadlineEntryAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public HeadlineEntryAuditHistoryCollection()
        {
        }
	}
}
