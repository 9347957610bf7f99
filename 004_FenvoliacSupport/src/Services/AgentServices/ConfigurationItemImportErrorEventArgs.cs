/*
 * Carries one exception as event data; the constructor stores the argument as passed, with no null
 * check, and the read-only Exception property returns it.
 */
using System;

namespace Fenvolia.cSupport.Services.AgentServices
{
    public class ConfigurationItemImportErrorEventArgs : EventArgs
    {
        #region Private Fields

        private readonly Exception exception;

        #endregion

        #region Constructors

        #region ConfigurationItemImportErrorEventArgs(Exception exception)

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationItemImportErrorEventArgs(Exception exception)
        {
            this.exception = exception;
        }

        #endregion

        #endregion

        #region Properties

        #region Exception

        /// <summary>
        /// Returns the stored exception, which may be null because the constructor accepts any
        /// value.
        /// </summary>
        public Exception Exception
        {
            get { return this.exception; }
        }

        #endregion

        #endregion

    }

}
