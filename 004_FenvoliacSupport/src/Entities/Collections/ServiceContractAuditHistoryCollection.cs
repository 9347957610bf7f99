using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractAuditHistory object.
	/// </summary>
	public class ServiceContractAuditHistoryCollection : EntityList<ServiceContractAuditHistory, ServiceContractAuditHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractAuditHistoryCollection()
        {
        }
	}
}
