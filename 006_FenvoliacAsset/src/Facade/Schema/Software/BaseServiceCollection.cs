/*
 * Keeps an ordered, serializable list of BaseService objects: the typed Add puts them in, and the
 * indexer reads them back by position, already cast.
 */
using System;
using System.Collections;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	public class BaseServiceCollection : CollectionBase
	{
		public BaseServiceCollection()
		{}

		public BaseServiceCollection(BaseService c)
		{
			Add(c);
		}

		public virtual void Add(BaseService obj)
		{
			base.List.Add(obj);
		}

		public virtual BaseService this[int index]
		{
			get { return (BaseService)base.List[index]; }
		}
	}
}
