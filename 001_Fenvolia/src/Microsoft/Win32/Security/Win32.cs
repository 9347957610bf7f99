namespace Microsoft.Win32.Security
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    /// <summary>
    /// The advapi32 and kernel32 calls the security classes make.
    /// </summary>
    internal static class Win32
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr OpenProcess(ProcessAccessType dwDesiredAccess, int bInheritHandle, uint dwProcessId);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern int OpenProcessToken(IntPtr processHandle, TokenAccessType desiredAccess, out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern int CloseHandle(IntPtr handle);

        /// <summary>
        /// Throws the Win32 error of the last call as a Win32Exception.
        /// </summary>
        internal static void ThrowLastError()
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// A zero handle means the call failed.
        /// </summary>
        internal static void CheckCall(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                ThrowLastError();
        }
    }
}
