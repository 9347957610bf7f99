/*
 * Holds ChangeSLAHistory entries in a CollectionBase list through typed add, remove, insert,
 * contains and indexer members.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeSLAHistory</c>
	/// </summary>
	public class ChangeSLAHistoryCollection : CollectionBase
	{
		/// <summary>
		/// Returns the index of the appended entry; a null value throws ArgumentNullException.
		/// </summary>
		public int Add( ChangeSLAHistory value )
		{
			return List.Add( value );
		}
		public void Remove( ChangeSLAHistory value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ChangeSLAHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ChangeSLAHistory value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Read-only indexer; out-of-range indexes throw ArgumentOutOfRangeException.
		/// </summary>
		public ChangeSLAHistory this[int index]
		{
			get	{ return ( List[index] as ChangeSLAHistory ); }
		}
	}
}
