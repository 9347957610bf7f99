/*
 * Holds ServiceCatalogEntryImage objects in an ordered list built on CollectionBase, giving typed
 * access without casts from the base storage.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceCatalogEntryImageCollection : CollectionBase
    {

	#region Indexers

		public ServiceCatalogEntryImage this[int index]
		{
            get { return List[index] as ServiceCatalogEntryImage; }
		}
	#endregion
	#region Methods
		public int Add(ServiceCatalogEntryImage value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceCatalogEntryImage value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceCatalogEntryImage value)
		{
			// Accepts 0 through Count, and Count means append. Entries at or after the index move
			// up one position.
			List.Insert(index, value);
		}

		public bool Contains(ServiceCatalogEntryImage value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
