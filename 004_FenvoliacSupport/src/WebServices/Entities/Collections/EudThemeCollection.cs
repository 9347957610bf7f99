/*
 * Holds EudTheme objects in an ordered list built on CollectionBase, and each typed member passes
 * straight through to the base class's List view.
 */
using System.Collections;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
    public class EudThemeCollection : CollectionBase
    {

	#region Indexers

		public EudTheme this[int index]
		{
            // The as cast gives null instead of throwing if the stored item is not an EudTheme,
            // and an out-of-range index throws.
            get { return List[index] as EudTheme; }
		}
	#endregion
	#region Methods
		public int Add(EudTheme value)
		{
			return(List.Add(value));
		}

		public void Remove(EudTheme value)
		{
			List.Remove(value);
		}

		public void Insert(int index, EudTheme value)
		{
			List.Insert(index, value);
		}

		public bool Contains(EudTheme value)
		{
			return(List.Contains(value));
		}
	#endregion
    }
}
