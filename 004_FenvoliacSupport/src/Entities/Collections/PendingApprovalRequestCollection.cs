using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PendingApprovalRequest object.
	/// </summary>
	public class PendingApprovalRequestCollection : EntityList<PendingApprovalRequest, PendingApprovalRequestLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PendingApprovalRequestCollection()
        {
        }
	}
}
