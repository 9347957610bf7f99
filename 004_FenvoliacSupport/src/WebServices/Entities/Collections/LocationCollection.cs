using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    /// <summary>
    /// Typed list of Location over CollectionBase. Reading an index outside the list throws
    /// ArgumentOutOfRangeException rather than returning null.
    /// </summary>
    public class LocationCollection : CollectionBase
    {

	#region Indexers

		public Location this[int index]
		{
            get { return List[index] as Location; }
		}
	#endregion
	#region Methods
		public int Add(Location value)
		{
			return(List.Add(value));
		}

		public void Remove(Location value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Location value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Location value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
