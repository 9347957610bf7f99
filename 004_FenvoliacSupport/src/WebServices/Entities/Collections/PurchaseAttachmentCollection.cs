/*
 * Holds PurchaseAttachment objects in an ordered list built on CollectionBase, with typed wrappers
 * over the untyped base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class PurchaseAttachmentCollection : CollectionBase
    {

	#region Indexers

		public PurchaseAttachment this[int index]
		{
            // Returns null when the slot holds a non-PurchaseAttachment, and throws for an index
            // below 0 or at least Count.
            get { return List[index] as PurchaseAttachment; }
		}
	#endregion
	#region Methods
		public int Add(PurchaseAttachment value)
		{
			return(List.Add(value));
		}

		public void Remove(PurchaseAttachment value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PurchaseAttachment value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PurchaseAttachment value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
