/*
 * Holds IncidentCorrespondenceHistory objects in an ordered list built on CollectionBase, and
 * every typed member passes straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class IncidentCorrespondenceHistoryCollection : CollectionBase
    {

	#region Indexers

		public IncidentCorrespondenceHistory this[int index]
		{
            // Out-of-range indexes throw, while an item of another type yields null through the as
            // cast, so callers should check for null.
            get { return List[index] as IncidentCorrespondenceHistory; }
		}
	#endregion
	#region Methods
		public int Add(IncidentCorrespondenceHistory value)
		{
			return(List.Add(value));
		}

		public void Remove(IncidentCorrespondenceHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, IncidentCorrespondenceHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(IncidentCorrespondenceHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
