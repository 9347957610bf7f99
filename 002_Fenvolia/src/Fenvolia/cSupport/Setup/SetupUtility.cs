using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Web.Administration;
using Application = System.Windows.Forms.Application;
using Binding = Microsoft.Web.Administration.Binding;

using Fenvolia.cSupport.Setup.WizardScreenControls;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// Helpers the wizard's screens share: versions, the licence check, processes, files, the
	/// web site's port, and the pieces an uninstall removes.
	/// </summary>
	public static class SetupUtility
	{
		/// <summary>
		/// The name of the product's entry under the Windows Uninstall key.
		/// </summary>
		public const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\c.Support .NET";

		/// <summary>
		/// The licence file that the licence screens copy or write beside the setup program.
		/// </summary>
		public static string LicenseFilePath
		{
			get { return Path.Combine(Application.StartupPath, "license.lic"); }
		}

		/// <summary>
		/// The file version of the setup program, or an empty string when it has none.
		/// </summary>
		public static string GetBuildVersion()
		{
			AssemblyFileVersionAttribute attribute = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(
				typeof(SetupUtility).Assembly, typeof(AssemblyFileVersionAttribute));
			return (attribute == null || attribute.Version == null) ? string.Empty : attribute.Version;
		}

		/// <summary>
		/// The version this setup installs as "major.minor.build"; the review screen adds the last
		/// ".0".
		/// </summary>
		public static string GetProductVersion()
		{
			Version version = typeof(SetupUtility).Assembly.GetName().Version;
			return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
		}

		/// <summary>
		/// Checks the licence through the product's own licence manager and records the outcome in
		/// the context: its state and, for an accepted licence, its type, evaluation flag,
		/// organisation and serial number. A licence the manager refuses leaves the state Invalid,
		/// or OldLicense when it was issued for an earlier version.
		/// </summary>
		public static void ValidateLicenseFile(SetupData context)
		{
			try
			{
				LicenseManager.LicenseDetails details = LicenseManager.Validate();
				context.LicenseType = details.LicenseType;
				context.IsEvalLicense = details.IsEval;
				context.OrganizationName = details.Organization;
				context.SerialNumber = details.SerialNumber;
				context.LicenseState = (details.HasMaintenanceLimit && !details.MaintenanceIsCurrent) ? LicenseStates.ExpiredMaint : LicenseStates.Valid;
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				context.LicenseState = (ex.Message == LicenseManager.InvalidReasons.NEW_LICENSE_NEEDED) ? LicenseStates.OldLicense : LicenseStates.Invalid;
			}

			LogService.AddEntryToLog(string.Format("License state: {0}", context.LicenseState));
		}

		/// <summary>
		/// Runs the program with the arguments and waits for it to end, so that the caller can
		/// read ExitCode at once. Its output goes to the setup log.
		/// </summary>
		public static Process StartProcess(string fileName, string arguments)
		{
			Process process = new Process();
			process.StartInfo.FileName = fileName;
			process.StartInfo.Arguments = arguments;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.RedirectStandardError = true;
			process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
			{
				if (e.Data != null)
				{
					LogService.AddEntryToLog(string.Format("{0}: {1}", Path.GetFileName(fileName), e.Data));
				}
			};
			process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
			{
				if (e.Data != null)
				{
					LogService.AddEntryToLog(string.Format("{0} (error): {1}", Path.GetFileName(fileName), e.Data));
				}
			};

			LogService.AddEntryToLog(string.Format("Running {0} {1}", fileName, arguments));
			process.Start();
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			process.WaitForExit();
			LogService.AddEntryToLog(string.Format("{0} exited with code {1}.", fileName, process.ExitCode));
			return process;
		}

		/// <summary>
		/// Compiles the web application at /LM/W3SVC/{webSiteID}/Root/{virtualDirectory} with the
		/// framework's aspnet_compiler, so that its first request does not wait for compilation.
		/// A failure is only logged: the application still compiles on demand.
		/// </summary>
		public static void PreCompileApplication(string webSiteID, string virtualDirectory)
		{
			string compiler = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "aspnet_compiler.exe");
			string arguments = string.Format("-v /LM/W3SVC/{0}/Root/{1}", webSiteID, virtualDirectory);

			try
			{
				using (Process process = StartProcess(compiler, arguments))
				{
					if (process.ExitCode != 0)
					{
						LogService.AddEntryToLog(string.Format("Precompiling '{0}' failed with exit code {1}.", virtualDirectory, process.ExitCode));
					}
				}
			}
			catch (Exception ex)
			{
				LogService.AddEntryToLog(string.Format("Precompiling '{0}' failed: {1}", virtualDirectory, ex.Message));
			}
		}

		/// <summary>
		/// Removes the SQL Reporting components that the setup installed from the c.Support SQL
		/// Reporting Installer package beside the setup program.
		/// </summary>
		public static void UninstallSqlReporting()
		{
			string package = Path.Combine(Application.StartupPath, "c.Support SQL Reporting Installer.msi");
			string logFile = Path.Combine(Application.StartupPath, "c.Support SQL Reporting Uninstaller.msi.log");

			using (Process process = StartProcess("msiexec", string.Format("/x \"{0}\" /qn /l*v \"{1}\"", package, logFile)))
			{
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException(string.Format("Removing SQL Reporting Services for iSupport failed with exit code {0}. See '{1}' for details.", process.ExitCode, logFile));
				}
			}
		}

		/// <summary>
		/// Unregisters a Windows service through its own installer switch (/u), as it was
		/// registered with /i; the installer's log goes to {logFolder}\{serviceName}_Uninstall.log.
		/// A service program that is no longer there is only logged.
		/// </summary>
		public static void UninstallWindowsService(string servicePath, string displayName, string serviceName, string logFolder)
		{
			LogService.AddEntryToLog(string.Format("Unregistering {0}...", displayName));

			if (!File.Exists(servicePath.Trim('"')))
			{
				LogService.AddEntryToLog(string.Format("'{0}' was not found; {1} is not unregistered.", servicePath, displayName));
				return;
			}

			string arguments = string.Format(@" /u /q /LogFile:""{0}\{1}_Uninstall.log"" ", logFolder.TrimEnd(Path.DirectorySeparatorChar), serviceName);
			using (Process process = StartProcess(servicePath, arguments))
			{
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException(string.Format("Unregistering {0} failed with exit code {1}.", displayName, process.ExitCode));
				}
			}
		}

		/// <summary>
		/// Removes the product's Add/Remove Programs entry.
		/// </summary>
		public static void RemoveUninstallProgram()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY))
			{
				if (key == null)
				{
					LogService.AddEntryToLog("The Add/Remove Programs entry was not present.");
					return;
				}
			}

			Registry.LocalMachine.DeleteSubKeyTree(UNINSTALL_KEY);
		}

		/// <summary>
		/// Deletes the folder with everything in it. Files that cannot be deleted (such as the
		/// running setup program in Utilities) are logged and left, together with the folders
		/// that hold them.
		/// </summary>
		public static void DeleteFilesFromDirectory(DirectoryInfo directory)
		{
			if (!directory.Exists)
			{
				return;
			}

			foreach (DirectoryInfo child in directory.GetDirectories())
			{
				DeleteFilesFromDirectory(child);
			}

			foreach (FileInfo file in directory.GetFiles())
			{
				try
				{
					file.Attributes = FileAttributes.Normal;
					file.Delete();
				}
				catch (Exception ex)
				{
					LogService.AddEntryToLog(string.Format("Could not delete '{0}': {1}", file.FullName, ex.Message));
				}
			}

			if (directory.GetFileSystemInfos().Length == 0)
			{
				directory.Attributes = FileAttributes.Normal;
				directory.Delete();
			}
		}

		/// <summary>
		/// The TCP port of the web site's first http binding ("*:80:" gives "80"), read from the
		/// IIS configuration, or from the IIS 6 metabase's ServerBindings where that is not
		/// there. The site is named as Context.WebSiteID holds it: by its name on IIS 7, by its
		/// numeric id (the metabase's W3SVC/{id}) on IIS 6.
		/// </summary>
		public static string GetDefaultWebSiteTCPPort(string webSiteID)
		{
			try
			{
				using (ServerManager serverManager = new ServerManager())
				{
					foreach (Site site in serverManager.Sites)
					{
						if (site.Name == webSiteID)
						{
							foreach (Binding binding in site.Bindings)
							{
								if (binding.Protocol == "http")
								{
									return binding.BindingInformation.Split(':')[1];
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex));
			}

			using (DirectoryEntry site = new DirectoryEntry(string.Format("IIS://localhost/W3SVC/{0}", webSiteID)))
			{
				// ServerBindings entries are "address:port:host", e.g. ":80:".
				string bindings = site.Properties["ServerBindings"][0].ToString();
				return bindings.Split(':')[1];
			}
		}
	}
}
