namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// A simplified IDisposale that defines a dispose that has a boolean <c>true</c> flag
    /// to indicate whether Dispose was called as an explicit operation or as a finalizer by the GC.
    /// </summary>
    public abstract class DisposableObject : IDisposable
    {
        /// <summary>
        /// Standard dispose pattern semantics.
        /// </summary>
        /// <param name="disposing"><c>true</c> if called explicitly; <c>false</c> if from the GC.</param>
        protected abstract void Dispose(bool disposing);
        /// <summary>
        /// Standard finalizer pattern semantics.
        /// </summary>
        ~DisposableObject()
        {
            // Passes false, so overrides must touch only unmanaged state on this path; managed
            // members may already be finalized.
            Dispose(false);
        }
        /// <summary>
        /// Standard dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose(false) after explicit disposal.
            // Dispose(bool) must still tolerate repeated Dispose() calls.
            GC.SuppressFinalize(this);
        }
    }
}
