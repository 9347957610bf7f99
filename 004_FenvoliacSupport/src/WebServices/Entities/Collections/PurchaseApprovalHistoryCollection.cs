/*
 * Holds PurchaseApprovalHistory objects in an ordered list built on CollectionBase, and each typed
 * member passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseApprovalHistoryCollection : CollectionBase
    {

	#region Indexers

		public PurchaseApprovalHistory this[int index]
		{
            get { return List[index] as PurchaseApprovalHistory; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseApprovalHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseApprovalHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PurchaseApprovalHistory value)
		{
			// Indexes from 0 to Count are valid, and Count appends. Anything outside that range
			// throws ArgumentOutOfRangeException from the base list.
			List.Insert(index, value);
		}

		public bool Contains(PurchaseApprovalHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
