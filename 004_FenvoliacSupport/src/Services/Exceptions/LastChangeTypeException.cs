using System;

namespace Fenvolia.cSupport.Services.Exceptions
{
	/// <summary>
	/// Represents a FENVOLIA exception.
	/// </summary>
	public class LastChangeTypeException : Fenvolia.Exceptions.FenvoliaConstraintException
	{
        /// <summary>
        /// Instantiates a new instance of the LastChangeTypeException class.
        /// </summary>
        public LastChangeTypeException() : base()
        {
        }

        /// <summary>
        /// Instantiates a new instance of the LastChangeTypeException class with initialization to a specific exception message.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public LastChangeTypeException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Instantiates a new instance of the LastChangeTypeException class with initialization to a specific exception message and inner exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="inner">Inner custom exception.</param>
        public LastChangeTypeException( string message, Exception inner )
            : base( message, inner )
        {
        }
	}
}
