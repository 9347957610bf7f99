namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// Windows Server versions the wizard installs on. UnSupported is zero, the value SetupData
	/// starts from before it detects the version.
	/// </summary>
	public enum SupportedServerVersions
	{
		UnSupported = 0,
		Windows2003,
		Windows2008,
		Windows2008R2
	}
}
