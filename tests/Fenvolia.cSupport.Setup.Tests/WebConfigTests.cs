/*
 * Round-trips a rep client Web.config through RepClientWebConfig: a minimal file with an encoded
 * support connection string and Forms authentication is written, loaded, changed, saved and loaded
 * again. Each test instance gets its own temp path, which Dispose deletes if a test created the
 * file. The other two tests check how bad connection text parses and what happens when the file is
 * missing.
 */
using System;
using System.IO;
using System.Xml;
using Fenvolia.cSupport.Setup;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class WebConfigTests : IDisposable
	{
		/// <summary>
		/// A new GUID for each test instance keeps separate tests and repeated runs from sharing
		/// one file.
		/// </summary>
		private readonly string _path = Path.Combine(Path.GetTempPath(), "setup-webconfig-" + Guid.NewGuid().ToString("N") + ".config");

		public void Dispose()
		{
			if (File.Exists(_path))
			{
				File.Delete(_path);
			}
		}

		[Fact]
		public void ConnectionStringsAndAuthenticationAreWrittenAndReadBack()
		{
			ConnectionString support = new ConnectionString();
			support.Server = "db1";
			support.DatabaseName = "cSupport";
			support.AuthenticationMode = ConnectionString.AuthenticationModeEnum.WindowsAuthentication;
			File.WriteAllText(_path,
				"<configuration><cSupportData><add key=\"Connection.String\" value=\"" + support.ToString(true) + "\" /></cSupportData>" +
				"<system.web><authentication mode=\"Forms\" /></system.web></configuration>");

			RepClientWebConfig config = new RepClientWebConfig(_path);
			Assert.Equal("db1", config.SupportConnectionString.Server);
			Assert.Equal(AuthenticationMethod.Forms, config.AuthenticationMethod);
			// The file has no Asset.Connection.String entry, so the property reads as null rather
			// than as an empty connection string.
			Assert.Null(config.AssetConnectionString);

			ConnectionString asset = ConnectionString.Parse("Data Source=db2;Initial Catalog=cAsset;User ID=sa;Password=pw", false);
			config.AssetConnectionString = asset;
			// The loaded support connection string is changed in place. Save therefore writes the
			// object's current state, and the reread shows db3, not the db1 first read.
			config.SupportConnectionString.Server = "db3";
			config.AuthenticationMethod = AuthenticationMethod.Windows;
			config.Save();

			RepClientWebConfig reread = new RepClientWebConfig(_path);
			Assert.Equal("db3", reread.SupportConnectionString.Server);
			Assert.Equal("cAsset", reread.AssetConnectionString.DatabaseName);
			Assert.Equal("sa", reread.AssetConnectionString.UserName);
			Assert.Equal(AuthenticationMethod.Windows, reread.AuthenticationMethod);

			XmlDocument doc = new XmlDocument();
			doc.Load(_path);
			// Switching to Windows authentication also leaves an identity element whose
			// impersonate attribute is false.
			Assert.Equal("false", doc.SelectSingleNode("configuration/system.web/identity/@impersonate").Value);
			// Stored encoded, not as plain text.
			Assert.DoesNotContain("db2", doc.SelectSingleNode("configuration/cSupportData/add[@key='Asset.Connection.String']/@value").Value);
		}

		[Fact]
		public void ConnectionTextWithAValueOfTheWrongKindReadsAsAnEmptyConnectionString()
		{
			// A timeout that is not a number does not throw. The whole parse comes back empty, so
			// even the valid Server value is lost.
			Assert.Equal(string.Empty, ConnectionString.Parse("Server=db1;Connect Timeout=thirty", false).Server);
		}

		[Fact]
		public void MissingWebConfigIsReported()
		{
			// The constructor reads the file at once. A path with nothing behind it throws on
			// construction, not later on first use.
			Assert.Throws<FileNotFoundException>(() => new RepClientWebConfig(_path));
		}
	}
}
