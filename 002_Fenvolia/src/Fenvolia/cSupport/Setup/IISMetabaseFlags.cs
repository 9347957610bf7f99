using System;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The metabase AccessFlags of an IIS 6 virtual directory; the values are IIS's own bits.
	/// </summary>
	[Flags]
	public enum AccessFlags
	{
		None = 0x0000,
		AllowRead = 0x0001,
		AllowWrite = 0x0002,
		AllowExecute = 0x0004,
		AllowSourceAccess = 0x0010,
		AllowScriptExecution = 0x0200
	}

	/// <summary>
	/// The metabase AuthFlags of an IIS 6 virtual directory.
	/// </summary>
	[Flags]
	public enum AuthenticationFlags
	{
		None = 0x0000,
		Anonymous = 0x0001,
		Basic = 0x0002,
		WindowsAuthentication = 0x0004,
		Digest = 0x0010,
		Passport = 0x0040
	}

	/// <summary>
	/// The metabase DirBrowseFlags of an IIS 6 virtual directory; LoadDefaultPath serves the
	/// default document, EnableBrowsing lists the folder.
	/// </summary>
	[Flags]
	public enum DirectoryBrowsingFlags : uint
	{
		None = 0x00000000,
		ShowDate = 0x00000002,
		ShowTime = 0x00000004,
		ShowSize = 0x00000008,
		ShowExtension = 0x00000010,
		ShowLongDate = 0x00000020,
		LoadDefaultPath = 0x40000000,
		EnableBrowsing = 0x80000000
	}

	/// <summary>
	/// How AppCreate2 runs a new IIS 6 application.
	/// </summary>
	public enum InProcFlags
	{
		InProcess = 0,
		OutOfProcess = 1,
		PooledProcess = 2
	}
}
