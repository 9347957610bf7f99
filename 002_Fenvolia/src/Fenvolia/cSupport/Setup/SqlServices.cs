using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Fenvolia.Data.Access;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The setup's SQL Server work: the local instances, scripts run through SMO against master
	/// (USE lines inside a script switch databases), scripts from the Fenvolia.Database.Scripts
	/// assembly run straight through SqlClient, and the SQL Server logins of the accounts the
	/// web applications and the agent services run as.
	/// </summary>
	public static class SqlServices
	{
		/// <summary>
		/// The default instance is addressed by the machine name alone.
		/// </summary>
		private const string MicrosoftReservedInstanceName = "MSSQLSERVER";

		/// <summary>
		/// The assembly that carries the database scripts as resources.
		/// </summary>
		public const string ScriptsAssemblyName = "Fenvolia.Database.Scripts";

		/// <summary>
		/// The databases the install creates; the web and service accounts own each of them.
		/// </summary>
		public static readonly string[] ProductDatabases = { "cSupport", "cSupport_Archive", "cSurvey", "cAsset", "cSupport_Workflow" };

		private static readonly Regex BatchSeparator = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

		/// <summary>
		/// The SQL Server instances installed on this machine, from the registry's
		/// InstalledInstances: "HOST" for the default instance, "HOST\NAME" for a named one.
		/// </summary>
		public static List<string> GetLocalSQLServers()
		{
			List<string> sqlServers = new List<string>();

			using (RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
			{
				string[] instances = softwareKey == null ? null : softwareKey.GetValue("InstalledInstances") as string[];
				if (instances != null)
				{
					foreach (string instance in instances)
					{
						sqlServers.Add(instance == MicrosoftReservedInstanceName
							? Environment.MachineName
							: Environment.MachineName + @"\" + instance);
					}
				}
			}

			return sqlServers;
		}

		/// <summary>
		/// Runs the script through SMO in master; GO lines separate its batches. A failure
		/// throws, so the calling step fails.
		/// </summary>
		public static void ExecuteSQL(string sqlScript, ConnectionString connectionString)
		{
			Trace.WriteLine(string.Format("{0}.{1} called.", MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
			Trace.WriteLine(string.Format("  connectionString: {0}", HidePassword(connectionString.ToString())));

			SmoConnection connection = new SmoConnection(connectionString.ToString());
			try
			{
				connection.Server.Databases["master"].ExecuteNonQuery(sqlScript);
			}
			finally
			{
				connection.Server.ConnectionContext.Disconnect();
			}
		}

		/// <summary>
		/// Runs the script through SMO in master; each result set becomes a table of the DataSet.
		/// </summary>
		public static DataSet ExecuteSql(string sqlScript, ConnectionString connectionString)
		{
			Trace.WriteLine(string.Format("{0}.{1} called.", MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name));
			Trace.WriteLine(string.Format("  connectionString: {0}", HidePassword(connectionString.ToString())));
			Trace.WriteLine(sqlScript);

			SmoConnection connection = new SmoConnection(connectionString.ToString());
			try
			{
				return connection.Server.Databases["master"].ExecuteWithResults(sqlScript);
			}
			finally
			{
				connection.Server.ConnectionContext.Disconnect();
			}
		}

		/// <summary>
		/// Runs a script of the Fenvolia.Database.Scripts assembly straight through SqlClient,
		/// batch by batch; an error the script raises throws a SqlException.
		/// </summary>
		public static void ExecuteNonSmoSQLResource(string manifestResourceName, ConnectionString connectionString)
		{
			Trace.WriteLine(string.Format("{0}.{1} called: {2}", MethodBase.GetCurrentMethod().DeclaringType, MethodBase.GetCurrentMethod().Name, manifestResourceName));

			string script = ReadScriptResource(manifestResourceName);

			using (SqlConnection connection = new SqlConnection(connectionString.ToString()))
			{
				connection.InfoMessage += delegate(object sender, SqlInfoMessageEventArgs e)
				{
					LogService.AddEntryToLog(string.Format("{0}: {1}", "SqlInfoMessage", e.Message));
				};
				connection.Open();

				foreach (string batch in SplitBatches(script))
				{
					using (SqlCommand command = connection.CreateCommand())
					{
						command.CommandText = batch;
						command.CommandTimeout = global::Fenvolia.cSupport.Setup.Properties.Settings.Default.StatementTimeout;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// The text of a script resource of the Fenvolia.Database.Scripts assembly, such as
		/// "Fenvolia.Create_Scripts.Latest.cSupport.sql".
		/// </summary>
		public static string ReadScriptResource(string manifestResourceName)
		{
			Assembly scripts = Assembly.Load(ScriptsAssemblyName);
			using (Stream stream = scripts.GetManifestResourceStream(manifestResourceName))
			{
				if (stream == null)
				{
					throw new ApplicationException(string.Format("Unable to load manifest resource '{0}'.", manifestResourceName));
				}

				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Creates the account's SQL Server login and makes it owner of every product database
		/// that exists and that it is not yet a user of.
		/// </summary>
		public static void CreateSQLServerAccount(DirectoryEntry user, ConnectionString connectionString)
		{
			string userName = SecurityServices.GetUserName(user);
			LogService.AddEntryToLog(string.Format("Creating the SQL Server login '{0}'.", userName));

			string escapedUserName = EscapeSqlLiteral(userName);

			ExecuteSQL(string.Format(@"
IF NOT EXISTS (SELECT name FROM master.dbo.syslogins WHERE loginname = N'{0}')
	EXEC sp_grantlogin @loginame='{0}'
GO", escapedUserName), connectionString);

			// sp_helplogins' second result set lists the databases the login is a user of.
			DataSet logins = ExecuteSql(string.Format("EXEC sp_helplogins @LoginNamePattern='{0}'", escapedUserName), connectionString);
			List<string> mapped = new List<string>();
			if (logins.Tables.Count > 1)
			{
				foreach (DataRow row in logins.Tables[1].Rows)
				{
					mapped.Add(row["DBName"].ToString());
				}
			}

			StringBuilder sql = new StringBuilder();
			foreach (string database in ProductDatabases)
			{
				if (mapped.Exists(name => string.Equals(name, database, StringComparison.OrdinalIgnoreCase)))
				{
					continue;
				}

				sql.AppendFormat("IF EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = N'{0}'){1}", EscapeSqlLiteral(database), Environment.NewLine);
				sql.AppendFormat("BEGIN{0}", Environment.NewLine);
				sql.AppendFormat("	EXEC [{0}].dbo.sp_grantdbaccess @loginame='{1}'{2}", EscapeSqlIdentifier(database), escapedUserName, Environment.NewLine);
				sql.AppendFormat("	EXEC [{0}].dbo.sp_addrolemember @rolename='db_owner', @membername='{1}'{2}", EscapeSqlIdentifier(database), escapedUserName, Environment.NewLine);
				sql.AppendFormat("END{0}GO{0}", Environment.NewLine);
			}

			if (sql.Length > 0)
			{
				ExecuteSQL(sql.ToString(), connectionString);
			}
		}

		/// <summary>
		/// Whether a SQL Server login can be made for the account: it is created and removed
		/// again, so a true result leaves no login behind.
		/// </summary>
		public static bool TryGrantLogin(DirectoryEntry user, ConnectionString connectionString)
		{
			try
			{
				string userName = EscapeSqlLiteral(SecurityServices.GetUserName(user));
				ExecuteSQL(string.Format(@"
EXEC sp_grantlogin @loginame='{0}'
GO
EXEC sp_revokelogin @loginame='{0}'
GO", userName), connectionString);
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
				return false;
			}
		}

		/// <summary>
		/// The batches of a script: a line holding only GO ends one; empty batches are dropped.
		/// </summary>
		public static List<string> SplitBatches(string script)
		{
			List<string> batches = new List<string>();
			foreach (string batch in BatchSeparator.Split(script ?? string.Empty))
			{
				if (batch.Trim().Length > 0)
				{
					batches.Add(batch);
				}
			}
			return batches;
		}

		/// <summary>
		/// Doubles single quotes so the value can stand inside a SQL string literal.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Doubles closing brackets so the value can stand inside a bracketed identifier.
		/// </summary>
		private static string EscapeSqlIdentifier(string value)
		{
			return value == null ? value : value.Replace("]", "]]");
		}

		/// <summary>
		/// The connection string with its password masked, for the trace.
		/// </summary>
		private static string HidePassword(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
			{
				return connectionString;
			}

			try
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
				if (!string.IsNullOrEmpty(builder.Password))
				{
					builder.Password = "*****";
				}
				return builder.ToString();
			}
			catch (Exception)
			{
				return "(connection string hidden)";
			}
		}
	}
}
