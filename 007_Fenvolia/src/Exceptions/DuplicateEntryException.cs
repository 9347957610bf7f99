/*
 * Carries a message, a NameValueCollection of parameters and an integer identifier for a
 * duplicate-entry failure, on top of FenvoliaConstraintException. The constructors fill whichever
 * of these are given, and Message is overridden to return only the stored message, not the one
 * held by the base.
 */
using System;
using System.Collections.Specialized;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Raised when an entry would duplicate an existing one.
	/// </summary>
	public class DuplicateEntryException : FenvoliaConstraintException
	{
		#region Members

		/// <summary>
		/// Message returns this field, so it stays null for the constructors that take no message,
		/// even those that pass string.Empty to the base.
		/// </summary>
		private string _message = null;
		private int _duplicateIdentifier = 0;

		/// <summary>
		/// Starts as an empty collection; constructors taking parameters replace it with the
		/// caller's instance, which is null if the caller passed null.
		/// </summary>
		private NameValueCollection _parameters = new NameValueCollection();

		#endregion Members

		#region Constructors

		public DuplicateEntryException() : base()
		{
		}

		public DuplicateEntryException(string message) : base( )
		{
			_message = message;
		}

		public DuplicateEntryException(string message, int duplicateIdentifier) : base( )
		{
			_message = message;
			_duplicateIdentifier = duplicateIdentifier;
		}

		public DuplicateEntryException( NameValueCollection parameters ) : base()
		{
			_parameters = parameters;
		}

		public DuplicateEntryException( NameValueCollection parameters, int duplicateIdentifier ) : base()
		{
			_parameters = parameters;
			_duplicateIdentifier = duplicateIdentifier;
		}

		public DuplicateEntryException( NameValueCollection parameters, Exception inner) : base( string.Empty, inner )
		{
			_parameters = parameters;
		}

		public DuplicateEntryException( NameValueCollection parameters, int duplicateIdentifier, Exception inner) : base( string.Empty, inner )
		{
			_parameters = parameters;
			_duplicateIdentifier = duplicateIdentifier;
		}

		public DuplicateEntryException(string message, NameValueCollection parameters ) : base( message )
		{
			_message = message;
			_parameters = parameters;
		}

		public DuplicateEntryException(string message, NameValueCollection parameters, int duplicateIdentifier ) : base( message )
		{
			_message = message;
			_parameters = parameters;
			_duplicateIdentifier = duplicateIdentifier;
		}

		public DuplicateEntryException(string message, NameValueCollection parameters, Exception inner) : base( message, inner )
		{
			_message = message;
			_parameters = parameters;
		}

		public DuplicateEntryException(string message, NameValueCollection parameters, int duplicateIdentifier, Exception inner) : base( message, inner )
		{
			_message = message;
			_parameters = parameters;
			_duplicateIdentifier = duplicateIdentifier;
		}

		/// <summary>
		/// Only the base fields are restored here, so on a deserialized instance Message is null,
		/// Parameters is a new empty collection and DuplicateIdentifier is 0.
		/// </summary>
		protected DuplicateEntryException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		#endregion Constructors
		#region Public Properties

		public override string Message
		{
			get{ return _message; }
		}

		public NameValueCollection Parameters
		{
			get { return _parameters; }
		}

		/// <summary>
		/// 0 when no identifier was given.
		/// </summary>
		public int DuplicateIdentifier
		{
			get { return _duplicateIdentifier; }
		}

		#endregion Public Properties
	}
}
