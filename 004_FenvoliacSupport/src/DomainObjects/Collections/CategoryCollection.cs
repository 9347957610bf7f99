using System;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.Collections;

namespace Fenvolia.cSupport.DomainObjects.Collections
{
	/// <summary>
	/// Represents a collection of Support.DomainObjects.Category
	/// </summary>
	public class CategoryCollection : CollectionWithEvents
	{
		public int Add(Category value)
		{
			// This returns the index at which the category was added.
			return List.Add(value);
		}

		public void Remove(Category value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Category value)
		{
			List.Insert(index, value);
		}

		public bool Contains(Category value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Get the Support.DomainObjects.Category at the specified index
		/// </summary>
		public Category this[int index]
		{
			get
			{
				// The "as" cast gives null for an element that is not a Category. An index out of
				// range throws from List.
				return List[index] as Category;
			}
		}

	}
}
