/*
 * Adds no members to FenvoliaException; DataAccessService throws it in place of a SqlException
 * numbered 547, keeping the original as the inner exception.
 */
using System;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Raised when a database constraint is violated.
	/// </summary>
	[Serializable]
	public class FenvoliaConstraintException : FenvoliaException
	{
		public FenvoliaConstraintException() : base(){}
		public FenvoliaConstraintException(string message) : base(message){}
		public FenvoliaConstraintException(string message, Exception inner) : base(message, inner){}
		protected FenvoliaConstraintException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context){}
	}
}
