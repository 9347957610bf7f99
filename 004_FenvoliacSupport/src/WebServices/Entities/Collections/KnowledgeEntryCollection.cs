using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    /// <summary>
    /// Typed list of KnowledgeEntry over CollectionBase. Reading an index outside the list throws
    /// ArgumentOutOfRangeException rather than returning null.
    /// </summary>
    public class KnowledgeEntryCollection : CollectionBase
    {

	#region Indexers

		public KnowledgeEntry this[int index]
		{
            get { return List[index] as KnowledgeEntry; }
		}
	#endregion
	#region Methods
		public int Add(KnowledgeEntry value)
		{
			return(List.Add(value));
		}

		public void Remove(KnowledgeEntry value)
		{
			List.Remove(value);
		}

		public void Insert(int index, KnowledgeEntry value)
		{
			List.Insert(index, value);
		}

		public bool Contains(KnowledgeEntry value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
