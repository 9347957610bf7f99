/*
 * Holds VendorProduct objects in an ordered list built on CollectionBase, and each typed member
 * passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class VendorProductCollection : CollectionBase
    {

	#region Indexers

		public VendorProduct this[int index]
		{
            // Returns null when the stored item is not a VendorProduct, and throws for an index
            // outside the list.
            get { return List[index] as VendorProduct; }
		}
	#endregion
	#region Methods
		public int Add(VendorProduct value)
		{
			return(List.Add(value));
		}

		public void Remove(VendorProduct value)
		{
			List.Remove(value);
		}

		public void Insert(int index, VendorProduct value)
		{
			List.Insert(index, value);
		}

		public bool Contains(VendorProduct value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
