using System;

namespace Fenvolia.Platform
{
	/// <summary>
	/// Facts about the operating system the code runs on.
	/// </summary>
	public sealed class OsVersion
	{
		private OsVersion() { }

		/// <summary>
		/// True on the 32-bit NT family and its successors; false only on Windows 95, 98 and Me,
		/// which keep their settings under other registry paths.
		/// </summary>
		public static bool Is32Bit
		{
			get { return Environment.OSVersion.Platform != PlatformID.Win32Windows; }
		}
	}
}
