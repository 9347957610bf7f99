/*
 * Holds JobFunction objects in an ordered list built on CollectionBase, with every typed call
 * handed to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class JobFunctionCollection : CollectionBase
    {

	#region Indexers

		public JobFunction this[int index]
		{
            get { return List[index] as JobFunction; }
		}
	#endregion
	#region Methods
		public int Add(JobFunction value)
		{
			return(List.Add(value));
		}

		public void Remove(JobFunction value)
		{
			List.Remove(value);
		}

		public void Insert(int index, JobFunction value)
		{
			List.Insert(index, value);
		}

		public bool Contains(JobFunction value)
		{
			// Compares by Equals, so the result depends on whether JobFunction overrides equality.
			// With default reference equality, a separate copy holding the same data does not
			// count as contained.
			return(List.Contains(value));
		}
	#endregion
    }
}
