using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractTemplate object.
	/// </summary>
	public class ServiceContractTemplateCollection : EntityList<ServiceContractTemplate, ServiceContractTemplateLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractTemplateCollection()
        {
        }
	}
}
