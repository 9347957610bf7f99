using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.AssetType</c>
	/// </summary>
	public class AssetTypeCollection : CollectionBase
	{
		public int Add( AssetType value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// Removes only the first equal item. CollectionBase throws ArgumentException when the
		/// value is not in the list.
		/// </summary>
		public void Remove( AssetType value )
		{
			List.Remove( value );
		}
		public void Insert( int index, AssetType value )
		{
			List.Insert( index, value );
		}
		public bool Contains( AssetType value )
		{
			return List.Contains( value );
		}
		public AssetType this[int index]
		{
			get	{ return ( List[index] as AssetType ); }
		}
	}
}
