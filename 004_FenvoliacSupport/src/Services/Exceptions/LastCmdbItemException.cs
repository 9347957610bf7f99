using System;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services.Exceptions
{
	/// <summary>
	/// This exception is used to indicate that an attempt was made to delete the
	/// last Configuration Management item, which is not allowed.
	/// </summary>
	public class LastCmdbItemException : FenvoliaConstraintException
	{
		/// <summary>
		/// Constructors
		/// </summary>

		public LastCmdbItemException() : base()
		{
		}

		/// <summary>
		/// This form is for callers that have a message but no underlying cause.
		/// </summary>
		public LastCmdbItemException(string message) : base(message)
		{
		}

		/// <summary>
		/// This form keeps the exception that caused the refusal as the inner exception.
		/// </summary>
		public LastCmdbItemException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
