using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.CostCenter</c>
	/// </summary>
	public class CostCenterCollection : CollectionBase
	{
		/// <summary>
		/// Appends and returns the index, counting from zero. The same instance may be added more
		/// than once.
		/// </summary>
		public int Add( CostCenter value )
		{
			return List.Add( value );
		}
		public void Remove( CostCenter value )
		{
			List.Remove( value );
		}
		public void Insert( int index, CostCenter value )
		{
			List.Insert( index, value );
		}
		public bool Contains( CostCenter value )
		{
			return List.Contains( value );
		}
		public CostCenter this[int index]
		{
			get	{ return ( List[index] as CostCenter ); }
		}
	}
}
