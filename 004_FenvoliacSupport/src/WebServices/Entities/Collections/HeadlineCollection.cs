/*
 * Holds Headline objects in an ordered list built on CollectionBase, passing every typed call
 * through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class HeadlineCollection : CollectionBase
    {

	#region Indexers

		public Headline this[int index]
		{
            get { return List[index] as Headline; }
		}
	#endregion
	#region Methods
		public int Add(Headline value)
		{
			return(List.Add(value));
		}

		public void Remove(Headline value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Headline value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Headline value)
		{
			// Matches by Equals against each stored item in order. Duplicates are allowed, so a
			// true result does not mean the item appears only once.
			return(List.Contains(value));
		}
	#endregion
    }
}
