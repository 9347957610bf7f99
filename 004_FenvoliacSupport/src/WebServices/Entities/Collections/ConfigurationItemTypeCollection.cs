/*
 * Typed CollectionBase list of ConfigurationItemType objects, with add, remove, insert, contains
 * and read-only indexing.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ConfigurationItemType</c>
	/// </summary>
	public class ConfigurationItemTypeCollection : CollectionBase
	{
		public int Add( ConfigurationItemType value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// Removes only the first matching item; an absent value throws ArgumentException, and null
		/// throws ArgumentNullException.
		/// </summary>
		public void Remove( ConfigurationItemType value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ConfigurationItemType value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ConfigurationItemType value )
		{
			return List.Contains( value );
		}
		/// <summary>
		/// Indexes outside 0 to Count minus 1 throw ArgumentOutOfRangeException.
		/// </summary>
		public ConfigurationItemType this[int index]
		{
			get	{ return ( List[index] as ConfigurationItemType ); }
		}
	}
}
