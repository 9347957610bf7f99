/*
 * Typed CollectionBase list of ConfigurationItem objects, supporting add, remove, insert, contains
 * and read-only index lookup.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ConfigurationItem</c>
	/// </summary>
	public class ConfigurationItemCollection : CollectionBase
	{
		public int Add( ConfigurationItem value )
		{
			return List.Add( value );
		}
		public void Remove( ConfigurationItem value )
		{
			List.Remove( value );
		}
		/// <summary>
		/// Shifts later items up by one; index must lie between 0 and Count.
		/// </summary>
		public void Insert( int index, ConfigurationItem value )
		{
			List.Insert( index, value );
		}
		/// <summary>
		/// Compares with Equals against each stored item; null throws ArgumentNullException.
		/// </summary>
		public bool Contains( ConfigurationItem value )
		{
			return List.Contains( value );
		}
		public ConfigurationItem this[int index]
		{
			get	{ return ( List[index] as ConfigurationItem ); }
		}
	}
}
