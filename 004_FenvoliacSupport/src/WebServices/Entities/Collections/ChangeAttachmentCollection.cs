/*
 * Typed CollectionBase list of ChangeAttachment objects, filled by the Change conversion one
 * attachment at a time.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Collections
{
	/// <summary>
	///		A strongly typed Collection of objects that are of the type <c>Fenvolia.cSupport.WebServices.Entitites.ChangeAttachment</c>
	/// </summary>
	public class ChangeAttachmentCollection : CollectionBase
	{
		/// <summary>
		/// Returns the new item's position, which equals the previous Count.
		/// </summary>
		public int Add( ChangeAttachment value )
		{
			return List.Add( value );
		}
		public void Remove( ChangeAttachment value )
		{
			List.Remove( value );
		}
		public void Insert( int index, ChangeAttachment value )
		{
			List.Insert( index, value );
		}
		/// <summary>
		/// Matching uses Equals on each stored item; a null argument throws ArgumentNullException.
		/// </summary>
		public bool Contains( ChangeAttachment value )
		{
			return List.Contains( value );
		}
		public ChangeAttachment this[int index]
		{
			get	{ return ( List[index] as ChangeAttachment ); }
		}
	}
}
