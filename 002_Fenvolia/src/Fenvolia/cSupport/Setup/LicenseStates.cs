namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// Result of checking the licence file: only Valid lets the wizard go on past the licence
	/// error screen.
	/// </summary>
	public enum LicenseStates
	{
		Invalid = 0,
		Valid,
		OldLicense,
		ExpiredMaint
	}
}
