/*
 * Holds CustomerWorkHistory entries in a CollectionBase list with typed add, remove, insert,
 * contains and index access.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.CustomerWorkHistory</c>
	/// </summary>
	public class CustomerWorkHistoryCollection : CollectionBase
	{
		public int Add( CustomerWorkHistory value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// A value that is not present raises ArgumentException; null raises ArgumentNullException.
		/// </summary>
		public void Remove( CustomerWorkHistory value )
		{
			List.Remove( value );
		}
		public void Insert( int index, CustomerWorkHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( CustomerWorkHistory value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Read-only; a bad index throws ArgumentOutOfRangeException.
		/// </summary>
		public CustomerWorkHistory this[int index]
		{
			get	{ return ( List[index] as CustomerWorkHistory ); }
		}
	}
}
