namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// An open Win32 access token handle; disposing closes it.
    /// </summary>
    public abstract class AccessToken : DisposableObject
    {
        private IntPtr _handle;

        /// <summary>
        /// Takes ownership of an opened token handle.
        /// </summary>
        protected AccessToken(IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// The token handle; zero once disposed.
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
        }

        protected override void Dispose(bool disposing)
        {
            if (_handle != IntPtr.Zero)
            {
                Win32.CloseHandle(_handle);
                _handle = IntPtr.Zero;
            }
        }
    }
}
