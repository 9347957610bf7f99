/*
 * Typed CollectionBase list of ChangeCustomerWorkHistory entries, with add, remove, insert,
 * membership test and index access.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeCustomerWorkHistory</c>
	/// </summary>
	public class ChangeCustomerWorkHistoryCollection : CollectionBase
	{
		public int Add( ChangeCustomerWorkHistory value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// Removes the first item that Equals the value; a missing value throws ArgumentException.
		/// </summary>
		public void Remove( ChangeCustomerWorkHistory value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ChangeCustomerWorkHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeCustomerWorkHistory value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// The getter casts with as, so it yields null for any stored object of another type.
		/// </summary>
		public ChangeCustomerWorkHistory this[int index]
		{
			get	{ return ( List[index] as ChangeCustomerWorkHistory ); }
		}
	}
}
