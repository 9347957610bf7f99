using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.Change</c>
	/// </summary>
	public class ChangeCollection : CollectionBase
	{
		/// <summary>
		/// Returns the zero-based position of the added change. Adding the same instance twice
		/// stores it twice.
		/// </summary>
		public int Add( Change value )
		{
			return List.Add( value );
		}
		public void Remove( Change value )
		{
			List.Remove( value );
		}
		public void Insert( int index, Change value )
		{
			List.Insert( index, value );
		}
		public bool Contains( Change value )
		{
			return List.Contains( value );
		}
		public Change this[int index]
		{
			get	{ return ( List[index] as Change ); }
		}
	}
}
