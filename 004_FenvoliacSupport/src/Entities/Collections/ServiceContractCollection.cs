using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContract object.
	/// </summary>
	public class ServiceContractCollection : EntityList<ServiceContract, ServiceContractLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractCollection()
        {
        }
	}
}
