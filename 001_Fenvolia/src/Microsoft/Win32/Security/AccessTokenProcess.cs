namespace Microsoft.Win32.Security
{
    using System;
    /// <summary>
    /// An access token on the process' security context.
    /// </summary>
    /// <remarks>
    /// Access to specific process security contexts is restricted by the platform.
    /// </remarks>
    public class AccessTokenProcess : AccessToken
    {
        static IntPtr TryOpenProcessToken(int pid, TokenAccessType desiredAccess)
        {
            // Query-information rights on the process are enough for OpenProcessToken.
            IntPtr hProc = Win32.OpenProcess(ProcessAccessType.PROCESS_QUERY_INFORMATION, 0, (uint)pid);
            // Failure returns zero instead of throwing, so TryOpenToken can return null;
            // OpenProcessToken turns zero into an exception.
            if (hProc == IntPtr.Zero)
                return IntPtr.Zero;
            Win32.CheckCall(hProc);
            try {
                IntPtr hToken;
                int retVal = Win32.OpenProcessToken(hProc, desiredAccess, out hToken);
                if (retVal == 0)
                    return IntPtr.Zero;
                return hToken;
            } finally {
                // The process handle is closed on every path, and only the token handle leaves
                // this method.
                Win32.CloseHandle(hProc);
            }
        }
        static IntPtr OpenProcessToken(int pid, TokenAccessType desiredAccess)
        {
            IntPtr tok = TryOpenProcessToken(pid, desiredAccess);
            if (tok == IntPtr.Zero)
                Win32.ThrowLastError();
            return tok;
        }
        /// <summary>
        /// Attempts to open the process access token for the given process.
        /// </summary>
        /// <param name="pid">The process ID.</param>
        /// <param name="desiredAccess">The desired access to the token.</param>
        /// <returns>The opened token, or <c>null</c> if access was denied.</returns>
        public static AccessTokenProcess TryOpenToken(int pid, TokenAccessType desiredAccess)
        {
            IntPtr hPtr = TryOpenProcessToken(pid, desiredAccess);
            if (hPtr != IntPtr.Zero)
                return new AccessTokenProcess(hPtr);
            else
                return null;
        }
        /// <summary>
        /// Takes an already opened token handle, which the base AccessToken then holds.
        /// </summary>
        AccessTokenProcess(IntPtr handle) : base(handle) { }
        /// <summary>
        /// Opens the process access token for the given process.
        /// </summary>
        /// <param name="pid">The process ID.</param>
        /// <param name="desiredAccess">The desired access to the token.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">If native access to security tokens fails.</exception>
        public AccessTokenProcess(int pid, TokenAccessType desiredAccess) 
            : base(OpenProcessToken(pid, desiredAccess)){}
    }
}
