/*
 * Stores ChangeAuditHistory entries in a CollectionBase list behind typed add, remove, insert,
 * contains and index members.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeAuditHistory</c>
	/// </summary>
	public class ChangeAuditHistoryCollection : CollectionBase
	{
		public int Add( ChangeAuditHistory value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// The entry must be present, or ArgumentException is thrown; null throws
		/// ArgumentNullException.
		/// </summary>
		public void Remove( ChangeAuditHistory value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ChangeAuditHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeAuditHistory value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Read-only; indexes outside 0 to Count minus 1 throw ArgumentOutOfRangeException.
		/// </summary>
		public ChangeAuditHistory this[int index]
		{
			get	{ return ( List[index] as ChangeAuditHistory ); }
		}
	}
}
