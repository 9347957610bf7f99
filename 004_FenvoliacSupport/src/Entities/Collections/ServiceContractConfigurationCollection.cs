using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractConfiguration object.
	/// </summary>
	public class ServiceContractConfigurationCollection : EntityList<ServiceContractConfiguration, ServiceContractConfigurationLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractConfigurationCollection()
        {
        }
	}
}
