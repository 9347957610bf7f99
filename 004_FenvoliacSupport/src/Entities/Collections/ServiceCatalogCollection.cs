using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceCatalog object.
	/// </summary>
	public class ServiceCatalogCollection : EntityList<ServiceCatalog, ServiceCatalogLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceCatalogCollection()
        {
        }
	}
}
