using System;
using System.IO;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The c.Support SQL Reporting Installer package: the settings it reads from the registry
	/// and its msiexec command line.
	/// </summary>
	public static class SqlReportingInstallerHelper
	{
		/// <summary>
		/// The package, beside the setup program.
		/// </summary>
		public const string MSI_FILE_NAME = "c.Support SQL Reporting Installer.msi";

		/// <summary>
		/// Where the package reads the report server, the database server and the account the
		/// reports' data source connects as.
		/// </summary>
		public const string REGISTRY_KEY = @"Software\FENVOLIA Software\cSupport\SqlReporting";

		public const string REPORT_SERVER_URL_VALUE = "ReportServerUrl";
		public const string DATABASE_SERVER_VALUE = "DatabaseServer";
		public const string USER_NAME_VALUE = "UserName";

		/// <summary>
		/// Writes the values the package reads, replacing those of an earlier run.
		/// </summary>
		public static void UpdateSqlReportingRegistryValues(string reportServerUrl, string databaseServer, string userName)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY))
			{
				key.SetValue(REPORT_SERVER_URL_VALUE, reportServerUrl ?? string.Empty);
				key.SetValue(DATABASE_SERVER_VALUE, databaseServer ?? string.Empty);
				key.SetValue(USER_NAME_VALUE, userName ?? string.Empty);
			}

			LogService.AddEntryToLog(string.Format("SQL Reporting settings written: report server '{0}', database server '{1}', user '{2}'.",
				reportServerUrl, databaseServer, userName));
		}

		/// <summary>
		/// The msiexec arguments that install the package from packageFolder quietly into
		/// targetFolder with the features in addLocal ("Database,Reports,Models"), logging
		/// verbosely to logFile.
		/// </summary>
		public static string GetMsiArguments(string packageFolder, string targetFolder, string databaseServer,
			string reportServerUrl, string userName, string addLocal, string logFile)
		{
			return string.Format("/i \"{0}\" /qn TARGETDIR=\"{1}\" DATABASESERVER=\"{2}\" REPORTSERVERURL=\"{3}\" USERNAME=\"{4}\" ADDLOCAL={5} /l*v \"{6}\"",
				Path.Combine(packageFolder, MSI_FILE_NAME),
				targetFolder,
				databaseServer,
				reportServerUrl,
				userName,
				addLocal.TrimStart(','),
				logFile);
		}
	}
}
