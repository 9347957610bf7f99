namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The licence manager as the setup's screens name it from within Fenvolia.cSupport.Setup:
	/// the same checks and the same LicenseTypes as Fenvolia.cSupport.Web.Licensing.LicenseManager,
	/// found before System.ComponentModel.LicenseManager by the screens that import both.
	/// </summary>
	public class LicenseManager : Fenvolia.cSupport.Web.Licensing.LicenseManager
	{
	}
}
