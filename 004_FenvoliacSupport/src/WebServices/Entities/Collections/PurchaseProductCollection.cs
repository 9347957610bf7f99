/*
 * Holds PurchaseProduct objects in an ordered list built on CollectionBase, with each typed member
 * handed to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseProductCollection : CollectionBase
    {

	#region Indexers

		public PurchaseProduct this[int index]
		{
            get { return List[index] as PurchaseProduct; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseProduct value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseProduct value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PurchaseProduct value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PurchaseProduct value)
		{
			// Uses Equals on each stored item in order, so whether a separate copy counts as
			// present depends on PurchaseProduct equality.
			return(List.Contains(value));
		}
	#endregion
    }
}
