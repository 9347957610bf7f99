using System;
using System.Runtime.InteropServices;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The Win32 calls that SecurityServices makes to check an account's password.
	/// </summary>
	internal static class APIServices
	{
		/// <summary>
		/// The logon kinds of LogonUser (LOGON32_LOGON_*).
		/// </summary>
		internal enum LogonTypes
		{
			LOGON32_LOGON_INTERACTIVE = 2,
			LOGON32_LOGON_NETWORK = 3,
			LOGON32_LOGON_BATCH = 4,
			LOGON32_LOGON_SERVICE = 5
		}

		/// <summary>
		/// Returns non-zero when the account and password log on; token is then a handle the
		/// caller closes with CloseHandle. The error of a failure is in Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		internal static extern int LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern bool CloseHandle(IntPtr handle);
	}
}
