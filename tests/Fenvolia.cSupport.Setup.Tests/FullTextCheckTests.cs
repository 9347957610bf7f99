using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Fenvolia.cSupport.Setup;
using Fenvolia.cSupport.Setup.WizardScreenControls;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	/// <summary>The database login screen's checks of the SQL Server it is given.</summary>
	public class FullTextCheckTests
	{
		[Fact]
		public void DatabaseLoginScreenFindsFullTextSearchInstalled()
		{
			bool? passed = null;
			// On a thread of its own: a failed check stops at a message box, which the timeout below reports.
			Thread screen = new Thread(() =>
			{
				using (EnterDBLoginScreen login = new EnterDBLoginScreen())
				using (SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["SetupServer"]))
				{
					// An uninstall ends with the full-text check, before the report server's.
					login.Context = new SetupData { SetupType = SetupType.Uninstall };
					connection.Open();
					passed = (bool)typeof(EnterDBLoginScreen).GetMethod("ValidateCleanDBVersion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { connection });
				}
			});
			screen.IsBackground = true;
			screen.Start();

			Assert.True(screen.Join(TimeSpan.FromSeconds(60)), "The screen stopped at a message box.");
			Assert.True(passed);
		}
	}
}
