using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceCatalogEntry object.
	/// </summary>
	public class ServiceCatalogEntryCollection : EntityList<ServiceCatalogEntry, ServiceCatalogEntryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceCatalogEntryCollection()
        {
        }
	}
}
