using System;
using System.Collections;
using System.Data;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Provides a container for passing collections of KnowledgeData objects between layers.
	/// </summary>
	[Serializable]
	public class KnowledgeDataCollection : CollectionBase
	{
		/// <summary>
		/// Constructs an instance of the object.
		/// </summary>
		public KnowledgeDataCollection()
			: base()
		{

		}

		/// <summary>
		/// Constructs an instance of the object.
		/// </summary>
		public KnowledgeDataCollection(DataSet dataSet)
			: this(dataSet.Tables)
		{

		}

		/// <summary>
		/// Constructs an instance of the object.
		/// </summary>
		public KnowledgeDataCollection(DataTableCollection tables)
			: this(tables[0])
		{

		}

		/// <summary>
		/// Constructs an instance of the object.
		/// </summary>
		public KnowledgeDataCollection(DataTable table)
			: this(table.Rows)
		{

		}
		
		/// <summary>
		/// Constructs an instance of the object.
		/// </summary>
		public KnowledgeDataCollection(DataRowCollection rows)
			: base()
		{
			KnowledgeData knowledge = null;

			// Null or empty rows give an empty collection instead of throwing.
			if(rows != null && rows.Count > 0)
			{
				// One entry per row, in row order.
				foreach(DataRow row in rows)
				{
					knowledge = new KnowledgeData(row);

					if(knowledge != null)
					{
						this.Add(knowledge);
					}
				}
			}
		}

		/// <summary>
		/// Adds a KnowledgeData object to this collection.
		/// </summary>
		/// <param name="knowledge"></param>
		/// <returns></returns>
		public int Add(KnowledgeData knowledge)
		{
			return this.List.Add(knowledge);
		}

		/// <summary>
		/// Inserts a KnowledgeData object into this collection.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="knowledge"></param>
		public void Insert(int index, KnowledgeData knowledge)
		{
			this.List.Insert(index, knowledge);
		}

		/// <summary>
		/// Removes a KnowledgeData object from this collection.
		/// </summary>
		/// <param name="knowledge"></param>
		public void Remove(KnowledgeData knowledge)
		{
			// CollectionBase throws ArgumentException when the item is not in the list.
			this.List.Remove(knowledge);
		}

		/// <summary>
		/// Determines whether or not a KnowledgeData object exists in this collection.
		/// </summary>
		/// <param name="knowledge"></param>
		public bool Contains(KnowledgeData knowledge)
		{
			// KnowledgeData does not override Equals, so this compares references. An equal copy
			// is not found.
			return this.List.Contains(knowledge);
		}

		/// <summary>
		/// Determines the index of a KnowledgeData object in this collection.
		/// </summary>
		/// <param name="knowledge"></param>
		public int IndexOf(KnowledgeData knowledge)
		{
			return this.List.IndexOf(knowledge);
		}

		/// <summary>
		/// Copies the contents of this collection to an array.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public void CopyTo(KnowledgeData[] array, int index)
		{
			// The array needs room for Count items starting at index.
			this.List.CopyTo(array, index);
		}
		
		/// <summary>
		/// Gets/sets the KnowledgeData entry at the specified index.
		/// </summary>
		public KnowledgeData this[int index]
		{
			get
			{
				// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
				return (KnowledgeData)this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}
	}
}
