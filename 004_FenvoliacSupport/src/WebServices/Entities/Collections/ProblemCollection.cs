/*
 * Holds Problem objects in an ordered list built on CollectionBase, with each typed member passing
 * through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ProblemCollection : CollectionBase
    {

	#region Indexers

		public Problem this[int index]
		{
            get { return List[index] as Problem; }
		}
	#endregion
	#region Methods
		public int Add(Problem value)
		{
			return(List.Add(value));
		}

		public void Remove(Problem value)
		{
			// Throws ArgumentException through CollectionBase if the Problem is not present, and
			// later items shift down one slot.
			List.Remove(value);
		}

		public void Insert(int index, Problem value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Problem value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
