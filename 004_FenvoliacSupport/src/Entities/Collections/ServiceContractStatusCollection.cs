using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractStatus object.
	/// </summary>
	public class ServiceContractStatusCollection : EntityList<ServiceContractStatus, ServiceContractStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractStatusCollection()
        {
        }
	}
}
