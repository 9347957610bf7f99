/*
 * Abstract field-only base for a service catalog: an identifier, a name, an integer position and
 * the collection of its root entries.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceCatalogBase
	{
		public int Identifier;

		public string Name;

		public int Position;

		public ServiceCatalogEntryCollection RootServices;
	}
}
