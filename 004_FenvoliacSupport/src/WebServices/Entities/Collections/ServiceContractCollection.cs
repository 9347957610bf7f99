/*
 * Holds ServiceContract objects in an ordered list built on CollectionBase. The Company conversion
 * fills one of these per company when contracts are loaded.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ServiceContractCollection : CollectionBase
    {

	#region Indexers

		public ServiceContract this[int index]
		{
            get { return List[index] as ServiceContract; }
		}
	#endregion
	#region Methods
		public int Add(ServiceContract value)
		{
			// Appends and returns the zero-based index of the new entry, for example 0 for the
			// first contract added.
			return(List.Add(value));
		}

		public void Remove(ServiceContract value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ServiceContract value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ServiceContract value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
