/*
 * Holds ProblemAttachment objects in an ordered list built on CollectionBase, with typed wrappers
 * over the base class's List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class ProblemAttachmentCollection : CollectionBase
    {

	#region Indexers

		public ProblemAttachment this[int index]
		{
            // A bad index throws, and a stored item of another type comes back as null through the
            // as cast.
            get { return List[index] as ProblemAttachment; }
		}
	#endregion
	#region Methods
		public int Add(ProblemAttachment value)
		{
			return(List.Add(value));
		}

		public void Remove(ProblemAttachment value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ProblemAttachment value)
		{
			List.Insert(index, value);
		}

		public bool Contains(ProblemAttachment value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
