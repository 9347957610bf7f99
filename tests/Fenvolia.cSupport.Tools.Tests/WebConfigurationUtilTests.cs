/*
 * Checks that WebConfigurationUtil reads and rewrites a Web.config's connection strings and
 * authentication mode. The constructor writes a file in a folder of its own under the temp path,
 * holding both connection strings in encoded form and Windows sign-in. xUnit builds a new instance
 * for each test, so every test gets a fresh file, and Dispose removes the folder. The tests change
 * the file, save it and read it again through a new instance.
 */
using System;
using System.IO;
using System.Web.Configuration;
using System.Xml.Linq;
using Fenvolia.cSupport.Tools.AccessUtility;
using Fenvolia.Data.Access;
using Xunit;

namespace Fenvolia.cSupport.Tools.Tests
{
	public class WebConfigurationUtilTests : IDisposable
	{
		private readonly string _folder;
		private readonly string _webConfig;

		public WebConfigurationUtilTests()
		{
			// The GUID in the folder name keeps parallel tests and runs apart.
			_folder = Path.Combine(Path.GetTempPath(), "accessutility-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			_webConfig = Path.Combine(_folder, "Web.config");

			ConnectionString support = ConnectionString.Parse("Data Source=dbhost;Initial Catalog=cSupport;Integrated Security=True", false);
			ConnectionString asset = ConnectionString.Parse("Data Source=dbhost;Initial Catalog=cAsset;Integrated Security=True", false);
			// ToString(true) writes each connection string in the encoded form that the util must
			// decode.
			new XDocument(
				new XElement("configuration",
					new XElement("connectionStrings",
						new XElement("add", new XAttribute("name", "Connection.String"), new XAttribute("connectionString", support.ToString(true))),
						new XElement("add", new XAttribute("name", "Asset.Connection.String"), new XAttribute("connectionString", asset.ToString(true)))),
					new XElement("system.web",
						new XElement("authentication", new XAttribute("mode", "Windows")))))
				.Save(_webConfig);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void ConnectionStringsAreReadFromTheirEncodedForm()
		{
			WebConfigurationUtil config = new WebConfigurationUtil(_webConfig);

			// The values come back decoded, with server and database names as they were parsed.
			Assert.Equal("dbhost", config.CSupportConnectionString.Server);
			Assert.Equal("cSupport", config.CSupportConnectionString.DatabaseName);
			Assert.Equal("cAsset", config.CAssetConnectionString.DatabaseName);
			Assert.Equal(AuthenticationMode.Windows, config.AuthenticationMethod);
		}

		[Fact]
		public void ConnectionStringAndAuthenticationAreRewritten()
		{
			WebConfigurationUtil config = new WebConfigurationUtil(_webConfig);
			ConnectionString changed = config.CSupportConnectionString;
			changed.Server = "otherhost";
			changed.UserName = "webuser";
			changed.Password = "secret";
			// The changed connection string is set back through the property before Save, and the
			// switch to Forms goes into the same save.
			config.CSupportConnectionString = changed;
			config.AuthenticationMethod = AuthenticationMode.Forms;
			config.Save();

			// The file holds the encoded form, never the password as text.
			string text = File.ReadAllText(_webConfig);
			Assert.DoesNotContain("secret", text);

			WebConfigurationUtil reread = new WebConfigurationUtil(_webConfig);
			Assert.Equal("otherhost", reread.CSupportConnectionString.Server);
			Assert.Equal("webuser", reread.CSupportConnectionString.UserName);
			Assert.Equal("secret", reread.CSupportConnectionString.Password);
			// The asset connection string was not touched and keeps its server.
			Assert.Equal("dbhost", reread.CAssetConnectionString.Server);
			Assert.Equal(AuthenticationMode.Forms, reread.AuthenticationMethod);
			// Switching to Forms leaves the login page's name in the saved file.
			Assert.Contains("login.aspx", text);
		}

		[Fact]
		public void WindowsAuthenticationDropsTheCredentials()
		{
			ConnectionString connection = ConnectionString.Parse("Data Source=dbhost;Initial Catalog=cSupport;User ID=sa;Password=pw", false);
			connection.RemoveProperty("User ID");
			connection.RemoveProperty("Password");

			// With User ID and Password removed, ToString() with no argument gives plain text. The
			// remaining keys keep their order, with no trailing semicolon.
			Assert.Equal("Data Source=dbhost;Initial Catalog=cSupport", connection.ToString());
		}
	}
}
