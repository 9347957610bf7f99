using System;
using System.Collections;

using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.Asset</c>
	/// </summary>
	public class AssetCollection : CollectionBase
	{
		/// <summary>
		/// Returns the index the item landed at. Duplicates are kept, and CollectionBase rejects
		/// null with ArgumentNullException.
		/// </summary>
		public int Add( Asset value )
		{
			return List.Add( value );
		}
		public void Remove( Asset value )
		{
			List.Remove( value );
		}
		public void Insert( int index, Asset value )
		{
			List.Insert( index, value );
		}
		public bool Contains( Asset value )
		{
			return List.Contains( value );
		}
		public Asset this[int index]
		{
			get	{ return ( List[index] as Asset ); }
		}
	}
}
