using System;
using System.Configuration;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Fenvolia.cSupport.Data.Proxy;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	public class DatabaseScriptsTests
	{
		/// <summary>
		/// The scripts in the order PerformInstallScreen runs them for a new install, after the
		/// uninstall's delete script, so that a rerun starts from no databases.
		/// </summary>
		private static readonly string[] Scripts =
		{
			"Fenvolia.DeleteScripts.cSupportDelete.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Archive.sql",
			"Fenvolia.Create_Scripts.Latest.cAsset.sql",
			"Fenvolia.Create_Scripts.Latest.cSurvey.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Workflow.sql",
			"Fenvolia.Create_Scripts.InsertInitialData.sql",
		};

		[Fact]
		public void SetupScriptsCreateTheDatabasesAndTheFirstAdministratorSignsIn()
		{
			// The setup's own path: ExecuteResource reads the resource and hands it to ExecuteSQL (SMO, in master).
			ConnectionString server = ConnectionString.Parse(ConfigurationManager.AppSettings["SetupServer"], false);
			foreach (string script in Scripts)
			{
				try
				{
					SqlServices.ExecuteSQL(SqlServices.ReadScriptResource(script), server);
				}
				catch (Exception ex)
				{
					throw new Exception(string.Format("The script {0} failed.", script), ex);
				}
			}

			// As the login page signs in: the login lower-cased and the MD5 hash of the password
			// in upper-case hex (FormsAuthentication.HashPasswordForStoringInConfigFile).
			WebConfigProxyService.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			string hash;
			using (MD5 md5 = MD5.Create())
			{
				hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes("admin"))).Replace("-", "");
			}

			using (RepProxyService reps = new RepProxyService())
			{
				Assert.Equal(0, reps.GetRepID("admin", "0123456789ABCDEF0123456789ABCDEF"));

				int id = reps.GetRepID("admin", hash);
				Assert.NotEqual(0, id);
				Assert.Equal(id, reps.GetRepIDForLogin("admin"));

				DataSet details = reps.GetRepDetails(id);
				DataRow rep = details.Tables[0].Rows[0];
				Assert.Equal("admin", rep["LOGIN"]);
				Assert.True(Convert.ToBoolean(rep["IS_ADMIN"]));
			}
		}
	}
}
