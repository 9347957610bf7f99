/*
 * Holds ServiceContractStatus objects in an ordered list built on CollectionBase and provides
 * typed members over the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceContractStatusCollection : CollectionBase
    {

	#region Indexers

		public ServiceContractStatus this[int index]
		{
            get { return List[index] as ServiceContractStatus; }
		}
	#endregion
	#region Methods
		public int Add(ServiceContractStatus value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceContractStatus value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceContractStatus value)
		{
			// The index must be between 0 and Count inclusive, or the base list throws
			// ArgumentOutOfRangeException. A null value throws ArgumentNullException.
			List.Insert(index, value);
		}

		public bool Contains(ServiceContractStatus value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
