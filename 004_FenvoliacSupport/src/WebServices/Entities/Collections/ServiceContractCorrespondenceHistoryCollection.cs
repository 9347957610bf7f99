/*
 * Holds ServiceContractCorrespondenceHistory objects in an ordered list built on CollectionBase,
 * and every typed member passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceContractCorrespondenceHistoryCollection : CollectionBase
    {

	#region Indexers

		public ServiceContractCorrespondenceHistory this[int index]
		{
            get { return List[index] as ServiceContractCorrespondenceHistory; }
		}
	#endregion
	#region Methods
		public int Add(ServiceContractCorrespondenceHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceContractCorrespondenceHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceContractCorrespondenceHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceContractCorrespondenceHistory value)
		{
			// Checks each stored item with Equals in order. The result is true as soon as any
			// match is found, even if duplicates exist.
			return(List.Contains(value));
		}
	#endregion
    }
}
