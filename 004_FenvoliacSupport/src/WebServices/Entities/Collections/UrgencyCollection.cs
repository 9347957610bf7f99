/*
 * Holds Urgency objects in an ordered list built on CollectionBase, with every typed call handed
 * to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class UrgencyCollection : CollectionBase
    {

	#region Indexers

		public Urgency this[int index]
		{
            get { return List[index] as Urgency; }
		}
	#endregion
	#region Methods
		public int Add(Urgency value)
		{
			return(List.Add(value));
		}

		public void Remove(Urgency value)
		{
			// Throws ArgumentException when the urgency is not present, and otherwise removes the
			// first Equals match and closes the gap.
			List.Remove(value);
		}

		public void Insert(int index, Urgency value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Urgency value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
