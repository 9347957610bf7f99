/*
 * Holds ServiceContractAuditHistory objects in an ordered list built on CollectionBase and exposes
 * members typed to that class over the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceContractAuditHistoryCollection : CollectionBase
    {

	#region Indexers

		public ServiceContractAuditHistory this[int index]
		{
            // The as cast yields null for an item of another type, while an out-of-range index
            // throws ArgumentOutOfRangeException from the base list.
            get { return List[index] as ServiceContractAuditHistory; }
		}
	#endregion
	#region Methods
		public int Add(ServiceContractAuditHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceContractAuditHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceContractAuditHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceContractAuditHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
