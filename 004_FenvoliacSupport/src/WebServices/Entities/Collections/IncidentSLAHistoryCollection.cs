/*
 * Holds IncidentSLAHistory objects in an ordered list built on CollectionBase and offers typed
 * members over the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class IncidentSLAHistoryCollection : CollectionBase
    {

	#region Indexers

		public IncidentSLAHistory this[int index]
		{
            get { return List[index] as IncidentSLAHistory; }
		}
	#endregion
	#region Methods
		public int Add(IncidentSLAHistory value)
		{
			// Returns the zero-based index where the item was appended, for example 2 when two
			// entries are already present. Duplicates are accepted.
			return(List.Add(value));
		}

		public void Remove(IncidentSLAHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, IncidentSLAHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(IncidentSLAHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
