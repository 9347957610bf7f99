/*
 * Wraps CollectionBase with typed accessors for CategoryData items. Its constructors narrow from a
 * DataSet to the first table's rows and add one CategoryData per row, in row order.
 */
using System;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// This class represents a collection of CategoryData items.
	/// </summary>
	[Serializable()]
	public class CategoryDataCollection : System.Collections.CollectionBase
	{
		public CategoryDataCollection() {}

		public CategoryDataCollection(DataSet dataSet)
			: this(dataSet.Tables)
		{
		}

		public CategoryDataCollection(DataTableCollection tables)
			: this(tables[0])
		{
		}

		public CategoryDataCollection(DataTable table)
			: this(table.Rows)
		{
		}

		/// <summary>
		/// A null or empty row collection gives an empty collection; unlike CategoryData, this does
		/// not throw.
		/// </summary>
		public CategoryDataCollection(DataRowCollection rows)
		{
			CategoryData row = null;
			
			if (rows != null && rows.Count > 0)
			{
				foreach (DataRow myDataRow in rows)
				{
					// Create row
					if ((row = new CategoryData(myDataRow)) != null)
					{
						// Add to collection
						Add(row);
					}
				}
			}
		}

		public int Add(CategoryData category)
		{
			// Returns the index at which the item was added.
			return List.Add(category);
		}

		public void Insert(int index, CategoryData category)
		{
			List.Insert(index, category);
		}

		public void Remove(CategoryData category)
		{
			List.Remove(category);
		}

		public bool Contains(CategoryData category)
		{
			return List.Contains(category);
		}

		public int IndexOf(CategoryData category)
		{
			return List.IndexOf(category);
		}

		public void CopyTo(CategoryData[] array, int index)
		{
			List.CopyTo(array,index);
		}

		public CategoryData this[int index]
		{
			// The cast to CategoryData throws if the list holds any other type.
			get	{ return (CategoryData) List[index];}
			set { List[index] = value;}
		}
	}
}
