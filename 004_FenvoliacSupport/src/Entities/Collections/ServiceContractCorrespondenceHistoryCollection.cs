using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractCorrespondenceHistory object.
	/// </summary>
	public class ServiceContractCorrespondenceHistoryCollection : EntityList<ServiceContractCorrespondenceHistory, ServiceContractCorrespondenceHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractCorrespondenceHistoryCollection()
        {
        }
	}
}
