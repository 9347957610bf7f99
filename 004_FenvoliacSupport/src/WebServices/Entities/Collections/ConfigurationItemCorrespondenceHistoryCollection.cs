/*
 * Stores ConfigurationItemCorrespondenceHistory entries in a CollectionBase list, offering typed
 * add, remove, insert, membership and index access.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ConfigurationItemCorrespondenceHistory</c>
	/// </summary>
	public class ConfigurationItemCorrespondenceHistoryCollection : CollectionBase
	{
		/// <summary>
		/// Returns the position where the entry landed, equal to the Count before the call; null is
		/// rejected.
		/// </summary>
		public int Add( ConfigurationItemCorrespondenceHistory value )
		{
			return List.Add( value );
		}
		/// <summary>
		/// Throws ArgumentException if no stored item Equals the value.
		/// </summary>
		public void Remove( ConfigurationItemCorrespondenceHistory value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ConfigurationItemCorrespondenceHistory value )
		{
			List.Insert( index, value );
		}
		public bool Contains( ConfigurationItemCorrespondenceHistory value )
		{
			return List.Contains( value );
		}
		public ConfigurationItemCorrespondenceHistory this[int index]
		{
			get	{ return ( List[index] as ConfigurationItemCorrespondenceHistory ); }
		}
	}
}
