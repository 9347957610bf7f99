using System;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services.Exceptions
{
    /// <summary>
    /// SendCorrespondenceException Class
    /// </summary>
    public class SendCorrespondenceException : FenvoliaException
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SendCorrespondenceException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        public SendCorrespondenceException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendCorrespondenceException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="inner">Inner Exception.</param>
        public SendCorrespondenceException(string message, Exception inner)
            : base(message, inner)
        { } 

        #endregion
    }
}
