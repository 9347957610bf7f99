/*
 * Holds Product objects in an ordered list built on CollectionBase, with every typed member handed
 * to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ProductCollection : CollectionBase
    {

	#region Indexers

		public Product this[int index]
		{
            get { return List[index] as Product; }
		}
	#endregion
	#region Methods
		public int Add(Product value)
		{
			return(List.Add(value));
		}

		public void Remove(Product value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Product value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Product value)
		{
			// Searches the whole list using Equals, so the cost grows with Count and the result
			// relies on the Product equality rules.
			return(List.Contains(value));
		}
	#endregion
    }
}
