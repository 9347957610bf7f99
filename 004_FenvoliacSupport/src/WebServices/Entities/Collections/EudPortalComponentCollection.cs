/*
 * Typed CollectionBase list of EudPortalComponent objects, offering add, remove, insert,
 * membership test and read-only indexing.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.EudPortalComponent</c>
	/// </summary>
	public class EudPortalComponentCollection : CollectionBase
	{
		/// <summary>
		/// Returns the index of the appended component; null is refused with ArgumentNullException.
		/// </summary>
		public int Add( EudPortalComponent value )
		{
			return List.Add( value );
		}
		public void Remove( EudPortalComponent value )
		{
			List.Remove( value );
		}
		public void Insert( int index, EudPortalComponent value )
		{
			List.Insert( index, value );
		}
		/// <summary>
		/// Matches with Equals over the stored items.
		/// </summary>
		public bool Contains( EudPortalComponent value )
		{
			return List.Contains( value );
		}
		public EudPortalComponent this[int index]
		{
			get	{ return ( List[index] as EudPortalComponent ); }
		}
	}
}
