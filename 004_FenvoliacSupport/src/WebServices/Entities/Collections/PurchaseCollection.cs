/*
 * Holds Purchase objects in an ordered list built on CollectionBase, with each typed member
 * passing through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseCollection : CollectionBase
    {

	#region Indexers

		public Purchase this[int index]
		{
            get { return List[index] as Purchase; }
		}
	#endregion
	#region Methods
		public int Add(Purchase value)
		{
			// Appends and returns the zero-based index, so with three purchases already present
			// the result is 3. Null is rejected.
			return(List.Add(value));
		}

		public void Remove(Purchase value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Purchase value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Purchase value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
