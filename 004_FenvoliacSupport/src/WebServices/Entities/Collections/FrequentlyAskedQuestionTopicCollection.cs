/*
 * Holds FrequentlyAskedQuestionTopic objects in an ordered list built on CollectionBase, and each
 * typed member hands its work to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class FrequentlyAskedQuestionTopicCollection : CollectionBase
    {

	#region Indexers

		public FrequentlyAskedQuestionTopic this[int index]
		{
            get { return List[index] as FrequentlyAskedQuestionTopic; }
		}
	#endregion
	#region Methods
		public int Add(FrequentlyAskedQuestionTopic value)
		{
			return(List.Add(value));
		}

		public void Remove(FrequentlyAskedQuestionTopic value)
		{
			List.Remove(value);
		}

		public void Insert(int index, FrequentlyAskedQuestionTopic value)
		{
			// The index may run from 0 to Count, and inserting at Count appends. Items at or after
			// the index each shift up by one, for example inserting at 1 into [a, b] gives [a,
			// new, b].
			List.Insert(index, value);
		}

		public bool Contains(FrequentlyAskedQuestionTopic value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
