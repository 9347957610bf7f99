/*
 * Abstract field-only base for a catalog entry image, holding an identifier and the raw image
 * bytes.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceCatalogEntryImageBase
	{
		public int Identifier;

		public byte[] ImageData;
	}
}
