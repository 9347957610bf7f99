/*
 * Holds IncidentAuditHistory objects in an ordered list built on CollectionBase and exposes Add,
 * Insert, Remove, Contains and an indexer typed to that class.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class IncidentAuditHistoryCollection : CollectionBase
    {

	#region Indexers

		public IncidentAuditHistory this[int index]
		{
            get { return List[index] as IncidentAuditHistory; }
		}
	#endregion
	#region Methods
		public int Add(IncidentAuditHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(IncidentAuditHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, IncidentAuditHistory value)
		{
			// Valid indexes run from 0 to Count inclusive. Later entries move up one slot, so
			// positions previously returned by Add may no longer point at the same item.
			List.Insert(index, value);
		}

		public bool Contains(IncidentAuditHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
