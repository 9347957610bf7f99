/*
 * Typed list of DataFile objects on CollectionBase. Adding goes through base.List, whose default
 * validation rejects null, and the indexer only reads.
 */
using System;
using System.Collections;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	public class DataFileCollection : CollectionBase
	{
		public DataFileCollection()
		{}

		public DataFileCollection(DataFile c)
		{
			Add(c);
		}

		public virtual void Add(DataFile obj)
		{
			base.List.Add(obj);
		}

		public virtual DataFile this[int index]
		{
			get { return (DataFile)base.List[index]; }
		}
	}
}
