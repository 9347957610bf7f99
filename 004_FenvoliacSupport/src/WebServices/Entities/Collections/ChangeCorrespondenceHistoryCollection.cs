/*
 * Typed CollectionBase list of ChangeCorrespondenceHistory entries, offering add, remove, insert,
 * contains and read-only indexing.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeCorrespondenceHistory</c>
	/// </summary>
	public class ChangeCorrespondenceHistoryCollection : CollectionBase
	{
		/// <summary>
		/// Appends the entry and returns its index; null is rejected with ArgumentNullException.
		/// </summary>
		public int Add( ChangeCorrespondenceHistory value )
		{
			return List.Add( value );
		}
		public void Remove( ChangeCorrespondenceHistory value )
		{
			List.Remove( value );
		}
		/// <summary>
		/// An index of Count appends; values below 0 or above Count throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void Insert( int index, ChangeCorrespondenceHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeCorrespondenceHistory value )
		{
			return List.Contains( value );
		}
		public ChangeCorrespondenceHistory this[int index]
		{
			get	{ return ( List[index] as ChangeCorrespondenceHistory ); }
		}
	}
}
