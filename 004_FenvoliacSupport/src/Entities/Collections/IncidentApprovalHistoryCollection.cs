using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentApprovalHistory object.
	/// </summary>
	public class IncidentApprovalHistoryCollection : EntityList<IncidentApprovalHistory, IncidentApprovalHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentApprovalHistoryCollection()
        {
        }
	}
}
