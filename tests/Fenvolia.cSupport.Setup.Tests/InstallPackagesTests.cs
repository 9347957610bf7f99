using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Fenvolia.cSupport.Setup.WizardScreenControls;
using Microsoft.Win32;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	/// <summary>
	/// The rep client and the application root that cSupportSetup.exe carries, installed by the
	/// install screen's own steps in HandleInstall's order on an IIS 7 host (the IIS stand-in, in a
	/// store of this test) and removed by its uninstall steps. The screens are WinForms controls, shown
	/// on the display that tests/run gives the tests.
	/// </summary>
	public class InstallPackagesTests : IDisposable
	{
		private const string WebSite = "Default Web Site";
		private readonly string _root = Path.Combine(Path.GetTempPath(), "setup-install-" + Guid.NewGuid().ToString("N"));
		private readonly string _store;
		private readonly string _storeBefore;

		public InstallPackagesTests()
		{
			Directory.CreateDirectory(_root);
			_store = Path.Combine(_root, "applicationHost.xml");
			_storeBefore = Environment.GetEnvironmentVariable("FENVOLIA_IIS_STORE");
			Environment.SetEnvironmentVariable("FENVOLIA_IIS_STORE", _store);
			new XDocument(new XElement("applicationHost",
				new XElement("sites",
					new XElement("site", new XAttribute("name", WebSite), new XAttribute("id", 1),
						new XElement("binding", new XAttribute("protocol", "http"), new XAttribute("bindingInformation", "*:8085:")),
						new XElement("application", new XAttribute("path", "/"), new XAttribute("applicationPool", "DefaultAppPool"),
							new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", _root))))),
				new XElement("applicationPools", new XElement("add", new XAttribute("name", "cSupportAppPool"))))).Save(_store);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("FENVOLIA_IIS_STORE", _storeBefore);
			// The rep client's install records its folder in the registry; the uninstall deletes the key.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\FENVOLIA Software\cSupport"))
			{
				if (key != null && Convert.ToString(key.GetValue("AppRootDir")).StartsWith(_root))
				{
					Registry.LocalMachine.DeleteSubKey(@"Software\FENVOLIA Software\cSupport", false);
				}
			}
			if (Directory.Exists(_root))
			{
				Directory.Delete(_root, true);
			}
		}

		private static void Step(PerformInstallScreen screen, string name, params object[] arguments)
		{
			try
			{
				typeof(PerformInstallScreen).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, arguments);
			}
			catch (TargetInvocationException ex)
			{
				throw new Exception(name + " failed.", ex.InnerException);
			}
		}

		[Fact]
		public void RepClientAndUtilitiesAreExtractedWhereTheInstallPutsThemAndRemovedByTheUninstall()
		{
			SetupData context = new SetupData();
			// An IIS 7 host: the virtual directories screen keeps the site's name as WebSiteID there.
			typeof(SetupData).GetField("_serverVersion", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(context, SupportedServerVersions.Windows2008R2);
			context.ApplicationFilePath = _root + Path.DirectorySeparatorChar;
			context.WebSiteID = WebSite;
			context.RepVirtualDirectory = "RepTest";
			context.ApplicationPoolID = "cSupportAppPool";
			context.ConnectionString = ConnectionString.Parse(ConfigurationManager.AppSettings["SetupServer"], false);
			PerformInstallScreen screen = new PerformInstallScreen();
			screen.Context = context;

			Step(screen, "InstallRepClient");
			Step(screen, "InstallMiscellaneousFiles");

			string bin = Path.Combine(context.RepClientFilePath, "bin");
			Assert.True(File.Exists(Path.Combine(bin, "Fenvolia.cSupport.Services.exe")));
			Assert.True(File.Exists(Path.Combine(bin, "SurveyAgentServices.exe")));
			Assert.True(File.Exists(Path.Combine(bin, "Fenvolia.cSupport.Web.dll")));
			Assert.True(File.Exists(Path.Combine(context.RepClientFilePath, "Login.aspx")));
			Assert.False(Directory.EnumerateFiles(context.RepClientFilePath, "*.pdb", SearchOption.AllDirectories).Any());
			XmlDocument webConfig = new XmlDocument();
			webConfig.Load(Path.Combine(context.RepClientFilePath, "Web.Config"));
			Assert.Equal("http://localhost:8085/RepTest/WebServices/ApiService.svc",
				webConfig.SelectSingleNode("configuration/applicationSettings/Fenvolia.cSupport.Web.Properties.Settings/setting[@name='Api_Service_Base_Address']/value").InnerText);
			// The setup program that RegisterUninstall copies into Utilities finds its assemblies there.
			Assert.True(File.Exists(Path.Combine(context.UtilitiesFilePath, "Fenvolia.cSupport.dll")));
			Assert.True(File.Exists(Path.Combine(context.UtilitiesFilePath, "ICSharpCode.SharpZipLib.dll")));
			Assert.Contains("/RepTest", File.ReadAllText(_store));

			Step(screen, "RollbackClient", "Rep", context.RepClientFilePath);
			Step(screen, "RollbackMiscFiles");

			Assert.False(Directory.Exists(context.RepClientFilePath));
			Assert.False(Directory.Exists(context.UtilitiesFilePath));
			Assert.DoesNotContain("/RepTest", File.ReadAllText(_store));
		}
	}
}
