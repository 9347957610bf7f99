/*
 * Holds ServiceCatalog objects in an ordered list built on CollectionBase, with every typed call
 * handed to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceCatalogCollection : CollectionBase
    {

	#region Indexers

		public ServiceCatalog this[int index]
		{
            // An index outside 0 to Count minus 1 throws, and a stored object of another type is
            // returned as null.
            get { return List[index] as ServiceCatalog; }
		}
	#endregion
	#region Methods
		public int Add(ServiceCatalog value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceCatalog value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceCatalog value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceCatalog value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
