/*
 * Holds FrequentlyAskedQuestion objects in an ordered list built on CollectionBase, so callers get
 * typed access without casting from the untyped base storage.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class FrequentlyAskedQuestionCollection : CollectionBase
    {

	#region Indexers

		public FrequentlyAskedQuestion this[int index]
		{
            get { return List[index] as FrequentlyAskedQuestion; }
		}
	#endregion
	#region Methods
		public int Add(FrequentlyAskedQuestion value)
		{
			// Returns the zero-based slot the item landed in, so the first add returns 0 and the
			// second returns 1. A null value is rejected by the base class's validation.
			return(List.Add(value));
		}

		public void Remove(FrequentlyAskedQuestion value)
		{
			List.Remove(value);
		}

		public void Insert(int index, FrequentlyAskedQuestion value)
		{
			List.Insert(index, value);
		}

		public bool Contains(FrequentlyAskedQuestion value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
