using System;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup.FrameworkDetection
{
	/// <summary>
	/// The .NET Framework versions the bootstrapper checks for.
	/// </summary>
	public enum FrameworkVersion
	{
		Fx35
	}

	/// <summary>
	/// The libraries of .NET Framework 3.0 that the bootstrapper checks for.
	/// </summary>
	public enum WindowsFoundationLibrary
	{
		WCF,
		WF
	}

	/// <summary>
	/// Whether a .NET Framework version or library is installed, as its setup records it under
	/// HKLM\SOFTWARE\Microsoft\NET Framework Setup\NDP.
	/// </summary>
	public static class FrameworkVersionDetection
	{
		private const string NDP_KEY = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";
		private const string FX35_KEY = NDP_KEY + @"v3.5";
		private const string FX30_SETUP_KEY = NDP_KEY + @"v3.0\Setup\";
		private const string WCF_KEY = FX30_SETUP_KEY + @"Windows Communication Foundation";
		private const string WF_KEY = FX30_SETUP_KEY + @"Windows Workflow Foundation";

		/// <summary>
		/// True when the version's setup key has Install = 1.
		/// </summary>
		public static bool IsInstalled(FrameworkVersion frameworkVersion)
		{
			switch (frameworkVersion)
			{
				case FrameworkVersion.Fx35:
					return GetRegistryValue(FX35_KEY, "Install") == 1;
				default:
					throw new ArgumentOutOfRangeException("frameworkVersion");
			}
		}

		/// <summary>
		/// True when the library's setup key has InstallSuccess = 1.
		/// </summary>
		public static bool IsInstalled(WindowsFoundationLibrary foundationLibrary)
		{
			switch (foundationLibrary)
			{
				case WindowsFoundationLibrary.WCF:
					return GetRegistryValue(WCF_KEY, "InstallSuccess") == 1;
				case WindowsFoundationLibrary.WF:
					return GetRegistryValue(WF_KEY, "InstallSuccess") == 1;
				default:
					throw new ArgumentOutOfRangeException("foundationLibrary");
			}
		}

		/// <summary>
		/// The DWORD value under HKEY_LOCAL_MACHINE, or -1 when the key or value is missing.
		/// </summary>
		private static int GetRegistryValue(string keyName, string valueName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
			{
				object value = key == null ? null : key.GetValue(valueName);
				return value is int ? (int)value : -1;
			}
		}
	}
}
