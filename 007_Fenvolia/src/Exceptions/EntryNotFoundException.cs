/*
 * A FenvoliaConstraintException for a missing entry that also carries an integer identifier of
 * that entry, passing message and inner exception straight to the base.
 */
using System;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Raised when a requested entry does not exist.
	/// </summary>
	public class EntryNotFoundException : FenvoliaConstraintException
	{
		/// <summary>
		/// 0 unless a constructor taking an identifier sets it; the serialization constructor does
		/// not restore it.
		/// </summary>
		private int _identifier;

		#region Constructors

		public EntryNotFoundException() : base()
		{
		}

		public EntryNotFoundException(string message) : base( message )
		{
		}

		public EntryNotFoundException(string message, int identifier) : base( message )
		{
			_identifier = identifier;
		}

		public EntryNotFoundException(string message, Exception inner) : base( message, inner )
		{
		}

		public EntryNotFoundException(string message, int identifier, Exception inner) : base( message, inner )
		{
			_identifier = identifier;
		}

		protected EntryNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		#endregion Constructors

		#region Public Properties

		public int Identifier
		{
			get{ return _identifier; }
		}

		#endregion Public Properties
	}
}
