/*
 * Checks SetupData on its own, with no install run: which settings its name-value dictionary
 * reports, how ApplicationFilePath is normalised and drives the paths derived from it, when report
 * builder counts as supported, the default of the version check, and that the SetupType aliases
 * share one value. Each test builds its own SetupData, so no state passes between them.
 */
using System.Collections.Generic;
using System.IO;
using Fenvolia.cSupport.Setup;
using Fenvolia.cSupport.Setup.WizardScreenControls;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class SetupDataTests
	{
		[Fact]
		public void NameValueSettingsListLoggedChoicesAndLeaveOutPasswords()
		{
			SetupData data = new SetupData();
			// Only the application path is set. The RepClientFilePath expected below is derived
			// from it: that path, then RepClient, then a separator.
			data.ApplicationFilePath = Path.Combine(Path.GetTempPath(), "iSupport");
			data.HandleRepClient = true;
			data.SetupType = SetupType.Upgrade;
			data.DatabasePassword = "secret";
			data.NewWebUserPassword = "secret2";

			Dictionary<string, string> settings = SetupData.GetNameValueSettings(data);

			string sep = Path.DirectorySeparatorChar.ToString();
			Assert.Equal(Path.Combine(Path.GetTempPath(), "iSupport") + sep + "RepClient" + sep, settings["RepClientFilePath"]);
			Assert.Equal("True", settings["HandleRepClient"]);
			Assert.Equal("Upgrade", settings["SetupType"]);
			// DatabaseServerName is never set in this test, so localhost is the value reported for
			// an untouched SetupData. ExistingWebUserAccount is likewise present as an empty
			// string, not missing.
			Assert.Equal("localhost", settings["DatabaseServerName"]);
			Assert.Equal(string.Empty, settings["ExistingWebUserAccount"]);
			// The two passwords set above are dropped from the dictionary entirely rather than
			// blanked. ErrorMessage is dropped as well.
			Assert.False(settings.ContainsKey("DatabasePassword"));
			Assert.False(settings.ContainsKey("NewWebUserPassword"));
			Assert.False(settings.ContainsKey("ErrorMessage"));
		}

		[Fact]
		public void ApplicationPathGainsOneSeparatorAndBlankClearsIt()
		{
			SetupData data = new SetupData();
			string sep = Path.DirectorySeparatorChar.ToString();

			data.ApplicationFilePath = "app";
			Assert.Equal("app" + sep, data.ApplicationFilePath);
			// A path that already ends in the separator is kept as it is, so the separator is
			// never doubled. The Utilities path is built on that single separator.
			data.ApplicationFilePath = "app" + sep;
			Assert.Equal("app" + sep, data.ApplicationFilePath);
			Assert.Equal(Path.Combine("app" + sep, "Utilities"), data.UtilitiesFilePath);

			// Whitespace counts as blank. The path clears to empty, and the derived
			// UserClientFilePath follows it to empty rather than becoming a bare folder name.
			data.ApplicationFilePath = "   ";
			Assert.Equal(string.Empty, data.ApplicationFilePath);
			Assert.Equal(string.Empty, data.UserClientFilePath);
		}

		[Fact]
		public void ReportBuilderIsSupportedOnlyOutsideExpress()
		{
			SetupData data = new SetupData();
			// An edition that was never set does not support report builder. Express does not
			// either, and only Standard here does.
			Assert.False(data.SupportsReportBuilder);
			data.ReportingServerEdition = "Express";
			Assert.False(data.SupportsReportBuilder);
			data.ReportingServerEdition = "Standard";
			Assert.True(data.SupportsReportBuilder);
		}

		/// <summary>
		/// A setup started without the /noversioncheck switch (as this runner is) performs the version check.
		/// </summary>
		[Fact]
		public void VersionCheckIsPerformedWithoutTheNoVersionCheckSwitch()
		{
			Assert.True(new SetupData().PerformVersionCheck);
		}

		[Fact]
		public void NewInstallIsTheInstallSetupType()
		{
			// Install is pinned to 0, with NewInstall and New as aliases of that same value.
			Assert.Equal(0, (int)SetupType.Install);
			Assert.Equal(SetupType.Install, SetupType.NewInstall);
			Assert.Equal(SetupType.Install, SetupType.New);
		}
	}
}
