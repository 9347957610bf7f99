using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeStatus</c>
	/// </summary>
	public class ChangeStatusCollection : CollectionBase
	{
		/// <summary>
		/// Items keep insertion order, and the returned index counts from zero. Null is rejected
		/// with ArgumentNullException.
		/// </summary>
		public int Add( ChangeStatus value )
		{
			return List.Add( value );
		}
		public void Remove( ChangeStatus value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ChangeStatus value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeStatus value )
		{
			return List.Contains( value );
		}
		public ChangeStatus this[int index]
		{
			get	{ return ( List[index] as ChangeStatus ); }
		}
	}
}
