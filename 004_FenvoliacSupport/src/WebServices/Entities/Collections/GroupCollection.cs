/*
 * Holds Group objects in an ordered list built on CollectionBase and wraps the base List view with
 * Group-typed members.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class GroupCollection : CollectionBase
    {

	#region Indexers

		public Group this[int index]
		{
            get { return List[index] as Group; }
		}
	#endregion
	#region Methods
		public int Add(Group value)
		{
			return(List.Add(value));
		}

		public void Remove(Group value)
		{
			// Through CollectionBase, removing a Group that is not in the list throws an
			// ArgumentException rather than doing nothing, so check Contains first when unsure.
			List.Remove(value);
		}

		public void Insert(int index, Group value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Group value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
