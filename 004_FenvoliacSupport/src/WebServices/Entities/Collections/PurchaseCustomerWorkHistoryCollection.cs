/*
 * Holds PurchaseCustomerWorkHistory objects in an ordered list built on CollectionBase and gives
 * typed access over the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseCustomerWorkHistoryCollection : CollectionBase
    {

	#region Indexers

		public PurchaseCustomerWorkHistory this[int index]
		{
            get { return List[index] as PurchaseCustomerWorkHistory; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseCustomerWorkHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseCustomerWorkHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PurchaseCustomerWorkHistory value)
		{
			// Valid positions run from 0 to Count. Inserting at 0 puts the entry first and shifts
			// every existing entry up by one.
			List.Insert(index, value);
		}

		public bool Contains(PurchaseCustomerWorkHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
