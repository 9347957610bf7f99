/*
 * Checks that setup's licence validation turns a fresh context marked Valid into Invalid, and that
 * the data layer's licence types cast directly onto the web layer's enum.
 */
using System;
using Fenvolia.cSupport.Setup;
using Fenvolia.cSupport.Setup.WizardScreenControls;
using Xunit;
using WebLicensing = Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class LicenseCheckTests
	{
		[Fact]
		public void SetupRefusesWhatTheProductsLicenceCheckRefuses()
		{
			SetupData context = new SetupData();
			context.LicenseState = LicenseStates.Valid;

			SetupUtility.ValidateLicenseFile(context);

			Assert.Equal(LicenseStates.Invalid, context.LicenseState);
		}

		[Fact]
		public void LicenceTypesCastFromTheBusinessLayersReader()
		{
			// The cast holds only while both enums give AssetManagement the same underlying
			// number.
			Assert.Equal(WebLicensing.LicenseManager.LicenseTypes.AssetManagement,
				(WebLicensing.LicenseManager.LicenseTypes)Fenvolia.cSupport.Data.Proxy.Config.LicenseProvider.LicenseTypes.AssetManagement);
		}
	}
}
