using System;
using System.IO;
using System.Web.Configuration;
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
			Assert.DoesNotContain(".ASPXFORMSAUTH", File.ReadAllText(path));
		}
	}
}
