/*
 * Holds PurchaseAuditHistory objects in an ordered list built on CollectionBase and passes every
 * typed call to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseAuditHistoryCollection : CollectionBase
    {

	#region Indexers

		public PurchaseAuditHistory this[int index]
		{
            get { return List[index] as PurchaseAuditHistory; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseAuditHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseAuditHistory value)
		{
			// Drops only the first Equals match. A missing entry raises ArgumentException and a
			// null raises ArgumentNullException from CollectionBase.
			List.Remove(value);
		}

		public void Insert(int index, PurchaseAuditHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PurchaseAuditHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
