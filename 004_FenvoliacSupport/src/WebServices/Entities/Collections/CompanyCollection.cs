using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.Company</c>
	/// </summary>
	public class CompanyCollection : CollectionBase
	{
		public int Add( Company value )
		{
			return List.Add( value );
		}
		public void Remove( Company value )
		{
			List.Remove( value );
		}
		public void Insert( int index, Company value )
		{
			List.Insert( index, value );
		}
		public bool Contains( Company value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Read-only indexer. Items are replaced by Remove and Insert, and an out-of-range index
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public Company this[int index]
		{
			get	{ return ( List[index] as Company ); }
		}
	}
}
