using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.Customer</c>
	/// </summary>
	public class CustomerCollection : CollectionBase
	{
		/// <summary>
		/// Appends and returns the zero-based index. Duplicates are kept, and null throws
		/// ArgumentNullException.
		/// </summary>
		public int Add( Customer value )
		{
			return List.Add( value );
		}
		public void Remove( Customer value )
		{
			List.Remove( value );
		}
		public void Insert( int index, Customer value )
		{
			List.Insert( index, value );
		}
		public bool Contains( Customer value )
		{
			return List.Contains( value );
		}
		public Customer this[int index]
		{
			get	{ return ( List[index] as Customer ); }
		}
	}
}
