namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// Thrown whenever an operation cannot be completed on a thread token because some processing
    /// context causes a thread impersonation token to be empty.
    /// </summary>
    public class NoThreadTokenException : Exception
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="msg">The exception message.</param>
        public NoThreadTokenException(String msg) : base(msg) { }
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="msg">The exception message.</param>
        /// <param name="innerException">Another exception that led up to this exception.</param>
        public NoThreadTokenException(String msg, Exception innerException) : base(msg, innerException) { }
    }
}
