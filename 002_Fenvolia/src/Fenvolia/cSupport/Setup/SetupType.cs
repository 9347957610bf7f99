namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The kind of run the user chose on the welcome screen. New and NewInstall are the older names
	/// of Install that some screens still use.
	/// </summary>
	public enum SetupType
	{
		Install = 0,
		Upgrade = 1,
		Uninstall = 2,
		New = Install,
		NewInstall = Install
	}
}
