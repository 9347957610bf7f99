/*
 * Holds ProblemStatus objects in an ordered list built on CollectionBase and exposes typed members
 * over the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ProblemStatusCollection : CollectionBase
    {

	#region Indexers

		public ProblemStatus this[int index]
		{
            get { return List[index] as ProblemStatus; }
		}
	#endregion
	#region Methods
		public int Add(ProblemStatus value)
		{
			// Returns the new zero-based position, so an empty collection returns 0. The same
			// status may be added more than once.
			return(List.Add(value));
		}

		public void Remove(ProblemStatus value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ProblemStatus value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ProblemStatus value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
