/*
 * Holds PurchaseStatus objects in an ordered list built on CollectionBase and wraps the base List
 * view with typed members.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseStatusCollection : CollectionBase
    {

	#region Indexers

		public PurchaseStatus this[int index]
		{
            get { return List[index] as PurchaseStatus; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseStatus value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseStatus value)
		{
			// CollectionBase throws ArgumentException if the status is absent, so removing the
			// same item twice fails on the second call.
			List.Remove(value);
		}

		public void Insert(int index, PurchaseStatus value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PurchaseStatus value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
