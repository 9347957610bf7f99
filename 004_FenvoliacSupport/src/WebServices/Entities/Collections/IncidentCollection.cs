/*
 * Holds Incident objects in an ordered list built on CollectionBase, with typed wrappers over the
 * base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class IncidentCollection : CollectionBase
    {

	#region Indexers

		public Incident this[int index]
		{
            get { return List[index] as Incident; }
		}
	#endregion
	#region Methods
		public int Add(Incident value)
		{
			return(List.Add(value));
		}

		public void Remove(Incident value)
		{
			// Removes only the first match found by Equals. The base class throws
			// ArgumentException if nothing matches and ArgumentNullException for null.
			List.Remove(value);
		}

		public void Insert(int index, Incident value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Incident value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
