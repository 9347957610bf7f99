/*
 * Typed CollectionBase list of CustomChangeType objects behind add, remove, insert, contains and
 * indexer members.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.CustomChangeType</c>
	/// </summary>
	public class CustomChangeTypeCollection : CollectionBase
	{
		/// <summary>
		/// Appends and returns the new index; null throws ArgumentNullException.
		/// </summary>
		public int Add( CustomChangeType value )
		{
			return List.Add( value );
		}
		public void Remove( CustomChangeType value )
		{
			List.Remove( value );
		}
		/// <summary>
		/// Index may equal Count, which appends; anything beyond throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void Insert( int index, CustomChangeType value )
		{
			List.Insert( index, value );
		}
		public bool Contains( CustomChangeType value )
		{
			return List.Contains( value );
		}
		public CustomChangeType this[int index]
		{
			get	{ return ( List[index] as CustomChangeType ); }
		}
	}
}
