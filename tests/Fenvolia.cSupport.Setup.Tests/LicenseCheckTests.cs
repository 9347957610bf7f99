using System;
using System.IO;
using Fenvolia.cSupport.Setup;
using Xunit;
using WebLicensing = Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class LicenseCheckTests
	{
		[Fact]
		public void UnsignedLicenceIsInvalidButItsHolderIsRead()
		{
			string path = Path.Combine(Path.GetTempPath(), "license-" + Guid.NewGuid().ToString("N") + ".lic");
			File.WriteAllText(path,
				"<Licenses><License assemblyName=\"cSupport, Version=9.0.0.0\"><Organization>Example Co</Organization>" +
				"<SerialNumber>8f2b6a52-1111-2222-3333-444455556666</SerialNumber>" +
				"<Limit type=\"features\" Edition=\"asset_management\" /><Limit type=\"trial\" /></License></Licenses>");
			try
			{
				WebLicensing.LicenseManager.LicenseDetails details;
				LicenseStates state = WebLicensing.LicenseManager.Validate(path, "9.0.0", out details);

				Assert.Equal(LicenseStates.Invalid, state);
				Assert.Equal("Example Co", details.Organization);
				Assert.Equal(WebLicensing.LicenseManager.LicenseTypes.AssetManagement, details.LicenseType);
				Assert.True(details.IsEval);
				Assert.Equal(9, details.MajorVersion);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void MissingOrBrokenLicenceIsInvalid()
		{
			WebLicensing.LicenseManager.LicenseDetails details;
			Assert.Equal(LicenseStates.Invalid, WebLicensing.LicenseManager.Validate(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), "9.0.0", out details));
			Assert.Null(details);

			string path = Path.GetTempFileName();
			File.WriteAllText(path, "not a licence");
			try
			{
				Assert.Equal(LicenseStates.Invalid, WebLicensing.LicenseManager.Validate(path, "9.0.0", out details));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void LicenceTypesCastFromTheBusinessLayersReader()
		{
			Assert.Equal(WebLicensing.LicenseManager.LicenseTypes.AssetManagement,
				(WebLicensing.LicenseManager.LicenseTypes)Fenvolia.cSupport.Data.Proxy.Config.LicenseProvider.LicenseTypes.AssetManagement);
		}
	}
}
