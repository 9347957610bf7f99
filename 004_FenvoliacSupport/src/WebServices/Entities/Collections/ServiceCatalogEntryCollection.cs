/*
 * Holds ServiceCatalogEntry objects in an ordered list built on CollectionBase, and each typed
 * member passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceCatalogEntryCollection : CollectionBase
    {

	#region Indexers

		public ServiceCatalogEntry this[int index]
		{
            get { return List[index] as ServiceCatalogEntry; }
		}
	#endregion
	#region Methods
		public int Add(ServiceCatalogEntry value)
		{
			// Returns the zero-based index of the appended entry. Duplicates are allowed and null
			// is rejected by the base validation.
			return(List.Add(value));
		}

		public void Remove(ServiceCatalogEntry value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceCatalogEntry value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceCatalogEntry value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
