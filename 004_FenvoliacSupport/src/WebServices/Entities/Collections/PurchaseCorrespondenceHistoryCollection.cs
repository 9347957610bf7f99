/*
 * Holds PurchaseCorrespondenceHistory objects in an ordered list built on CollectionBase, and
 * every typed member passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseCorrespondenceHistoryCollection : CollectionBase
    {

	#region Indexers

		public PurchaseCorrespondenceHistory this[int index]
		{
            // The as cast turns an item of another type into null instead of an exception, while
            // an out-of-range index still throws ArgumentOutOfRangeException.
            get { return List[index] as PurchaseCorrespondenceHistory; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseCorrespondenceHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseCorrespondenceHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PurchaseCorrespondenceHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PurchaseCorrespondenceHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
