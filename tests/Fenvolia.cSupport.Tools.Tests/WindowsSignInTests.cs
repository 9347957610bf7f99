/*
 * Checks switching a Web.config between Forms and Windows sign-in. It does this once through
 * WebConfigurationUtil and once through the access utility's main form, reached by reflection on
 * its private fields and methods. Each test writes its own Web.config in a GUID-named temp folder,
 * and Dispose deletes that folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web.Configuration;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvolia.cSupport.Tools.AccessUtility;
using Xunit;

namespace Fenvolia.cSupport.Tools.Tests
{
	public class WindowsSignInTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "accessutility-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SwitchingFormsSignInToWindowsIsSavedAndLeavesNoFormsSettings()
		{
			// Each test creates the folder itself, since Dispose deletes it after every test.
			Directory.CreateDirectory(_folder);
			string path = Path.Combine(_folder, "Web.config");
			new XDocument(
				new XElement("configuration",
					new XElement("system.web",
						new XElement("authentication", new XAttribute("mode", "Forms"),
							new XElement("forms", new XAttribute("name", ".ASPXFORMSAUTH"), new XAttribute("loginUrl", "login.aspx"))))))
				.Save(path);

			WebConfigurationUtil config = new WebConfigurationUtil(path);
			config.AuthenticationMethod = AuthenticationMode.Windows;
			config.Save();

			WebConfigurationUtil reread = new WebConfigurationUtil(path);
			Assert.Equal(AuthenticationMode.Windows, reread.AuthenticationMethod);
			// The forms element's cookie name must be gone from the file, not only the mode
			// changed.
			Assert.DoesNotContain(".ASPXFORMSAUTH", File.ReadAllText(path));
		}

		[Fact]
		public void AccessUtilityAppliesACustomerSiteSignInChangeWithNoDesktopSiteLoaded()
		{
			Directory.CreateDirectory(_folder);
			string path = Path.Combine(_folder, "Web.config");
			new XDocument(
				new XElement("configuration",
					new XElement("system.web",
						new XElement("authentication", new XAttribute("mode", "Windows")))))
				.Save(path);

			using (frmMain form = new frmMain())
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				((TextBox)typeof(frmMain).GetField("txtEUDFilePath", flags).GetValue(form)).Text = _folder;
				typeof(frmMain).GetMethod("LoadUserWebConfigSettings", flags).Invoke(form, new object[] { _folder });
				((RadioButton)typeof(frmMain).GetField("rbUseUserBuiltInAuth", flags).GetValue(form)).Checked = true;

				Assert.True((bool)typeof(frmMain).GetMethod("ApplyChanges", flags).Invoke(form, null));
			}

			// The file is read again after the form is disposed, through a new util.
			Assert.Equal(AuthenticationMode.Forms, new WebConfigurationUtil(path).AuthenticationMethod);
		}
	}
}
