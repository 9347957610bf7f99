/*
 * Holds KnowledgeEntryFeedback objects in an ordered list built on CollectionBase, and its typed
 * members pass straight through to the base List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class KnowledgeEntryFeedbackCollection : CollectionBase
    {

	#region Indexers

		public KnowledgeEntryFeedback this[int index]
		{
            get { return List[index] as KnowledgeEntryFeedback; }
		}
	#endregion
	#region Methods
		public int Add(KnowledgeEntryFeedback value)
		{
			return(List.Add(value));
		}

		public void Remove(KnowledgeEntryFeedback value)
		{
			List.Remove(value);
		}

		public void Insert(int index, KnowledgeEntryFeedback value)
		{
			// Accepts indexes 0 through Count and shifts later entries up by one. A null value is
			// rejected by the base validation.
			List.Insert(index, value);
		}

		public bool Contains(KnowledgeEntryFeedback value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
