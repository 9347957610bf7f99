/*
 * Holds IncidentApprovalHistory objects in an ordered list built on CollectionBase, with each
 * typed member passing directly through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class IncidentApprovalHistoryCollection : CollectionBase
    {

	#region Indexers

		public IncidentApprovalHistory this[int index]
		{
            get { return List[index] as IncidentApprovalHistory; }
		}
	#endregion
	#region Methods
		public int Add(IncidentApprovalHistory value)
		{
			// Gives back the zero-based position of the new entry, which equals the Count before
			// the call. A null value is rejected by the base class.
			return(List.Add(value));
		}

		public void Remove(IncidentApprovalHistory value)
		{
			List.Remove(value);
		}

		public void Insert(int index, IncidentApprovalHistory value)
		{
			List.Insert(index, value);
		}

		public bool Contains(IncidentApprovalHistory value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
