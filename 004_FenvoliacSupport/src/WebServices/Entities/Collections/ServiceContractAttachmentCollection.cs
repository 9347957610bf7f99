/*
 * Holds ServiceContractAttachment objects in an ordered list built on CollectionBase, with typed
 * members passing straight to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceContractAttachmentCollection : CollectionBase
    {

	#region Indexers

		public ServiceContractAttachment this[int index]
		{
            get { return List[index] as ServiceContractAttachment; }
		}
	#endregion
	#region Methods
		public int Add(ServiceContractAttachment value)
		{
			return(List.Add(value));
		}

		public void Remove(ServiceContractAttachment value)
		{
			// Only the first Equals match is removed. An absent attachment makes CollectionBase
			// throw ArgumentException instead of silently doing nothing.
			List.Remove(value);
		}

		public void Insert(int index, ServiceContractAttachment value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceContractAttachment value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
