/*
 * Typed CollectionBase list of ChangeApprovalHistory entries, with add, remove, insert, membership
 * test and read-only indexing.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeApprovalHistory</c>
	/// </summary>
	public class ChangeApprovalHistoryCollection : CollectionBase
	{
		public int Add( ChangeApprovalHistory value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// Throws ArgumentException when the value is not in the list, and ArgumentNullException
		/// for null.
		/// </summary>
		public void Remove( ChangeApprovalHistory value )
		{
			List.Remove( value );
		}
		/// <summary>
		/// Valid indexes run from 0 to Count; Count appends at the end.
		/// </summary>
		public void Insert( int index, ChangeApprovalHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeApprovalHistory value )
		{
			return List.Contains( value );
		}
		public ChangeApprovalHistory this[int index]
		{
			get	{ return ( List[index] as ChangeApprovalHistory ); }
		}
	}
}
