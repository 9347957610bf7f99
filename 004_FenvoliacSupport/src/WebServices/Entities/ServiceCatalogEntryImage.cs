/*
 * Converts a persisted catalog entry image into its web-service form by copying only the
 * identifier and image data into a new object; the ServiceCatalogEntry conversion uses it for both
 * the full image and the thumbnail.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceCatalogEntryImage : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceCatalogEntryImageBase
	{
		public static explicit operator ServiceCatalogEntryImage(Fenvolia.cSupport.Entities.ServiceCatalogEntryImage serviceCatalogEntryImageEntity)
		{
			ServiceCatalogEntryImage serviceCatalogEntryImageBo = new ServiceCatalogEntryImage();
			serviceCatalogEntryImageBo.Identifier = serviceCatalogEntryImageEntity.Identifier;
			
			serviceCatalogEntryImageBo.ImageData = serviceCatalogEntryImageEntity.ImageData;

			return serviceCatalogEntryImageBo;
		}
	}
}
