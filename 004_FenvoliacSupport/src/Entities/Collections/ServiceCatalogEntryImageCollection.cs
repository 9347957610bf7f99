using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceCatalogEntryImage object.
	/// </summary>
	public class ServiceCatalogEntryImageCollection : EntityList<ServiceCatalogEntryImage, ServiceCatalogEntryImageLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceCatalogEntryImageCollection()
        {
        }
	}
}
