using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractCustomNumberConfig object.
	/// </summary>
	public class ServiceContractCustomNumberConfigCollection : EntityList<ServiceContractCustomNumberConfig, ServiceContractCustomNumberConfigLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractCustomNumberConfigCollection()
        {
        }
	}
}
