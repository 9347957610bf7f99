using System;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services.Exceptions
{
    /// <summary>
    /// Summary description for LastStatusTypeException.
    /// </summary>
    public class LastStatusTypeException : FenvoliaConstraintException
    {
        /// <summary> Public Constructor. </summary>
        public LastStatusTypeException()
        {
        }

        /// <summary> Public Constructor. </summary>
        /// <param name="message"> </param>
        public LastStatusTypeException(string message) : base(message)
        {
        }

        /// <summary> Public Constructor. </summary>
        /// <param name="message"> </param>
        /// <param name="inner">   </param>
        public LastStatusTypeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
