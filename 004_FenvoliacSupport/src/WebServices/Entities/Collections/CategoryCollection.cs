using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.Category</c>
	/// </summary>
	public class CategoryCollection : CollectionBase
	{
		public int Add( Category value )
		{
			return List.Add( value );
		}
		public void Remove( Category value )
		{
			List.Remove( value );
		}
		public void Insert( int index, Category value )
		{
			List.Insert( index, value );
		}
		public bool Contains( Category value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// The indexer is read-only. An index outside zero to Count minus one throws
		/// ArgumentOutOfRangeException rather than returning null.
		/// </summary>
		public Category this[int index]
		{
			get	{ return ( List[index] as Category ); }
		}
	}
}
