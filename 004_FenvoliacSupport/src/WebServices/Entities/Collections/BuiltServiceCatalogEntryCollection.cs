/*
 * Holds BuiltServiceCatalogEntry objects in a CollectionBase list, exposing typed add, remove,
 * insert, lookup and index access.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.BuiltServiceCatalogEntry</c>
	/// </summary>
	public class BuiltServiceCatalogEntryCollection : CollectionBase
	{
		/// <summary>
		/// Returns the index the entry was stored at; CollectionBase rejects null with
		/// ArgumentNullException.
		/// </summary>
		public int Add( BuiltServiceCatalogEntry value )
		{
			return List.Add( value );
		}
		public void Remove( BuiltServiceCatalogEntry value )
		{
			List.Remove( value );
		}
		public void Insert( int index, BuiltServiceCatalogEntry value )
		{
			List.Insert( index, value );
		}
		public bool Contains( BuiltServiceCatalogEntry value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Read-only indexer; an index outside 0 to Count minus 1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public BuiltServiceCatalogEntry this[int index]
		{
			get	{ return ( List[index] as BuiltServiceCatalogEntry ); }
		}
	}
}
