/*
 * Holds Impact objects in an ordered list built on CollectionBase. Typed members replace casting
 * from the untyped base storage.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ImpactCollection : CollectionBase
    {

	#region Indexers

		public Impact this[int index]
		{
            // Returns null, not an exception, when the slot holds something other than an Impact,
            // while a bad index still throws.
            get { return List[index] as Impact; }
		}
	#endregion
	#region Methods
		public int Add(Impact value)
		{
			return(List.Add(value));
		}

		public void Remove(Impact value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Impact value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Impact value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
