using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// Fenvolia.cSupport.Services.exe. With --console (or -c) it runs in the foreground until
	/// Enter or Ctrl+C; with /i or /u it registers or unregisters itself as the Windows service, as
	/// the setup runs it; otherwise it is the service, started by mono-service (or the Windows
	/// service control manager).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (IsRegistration(args))
			{
				Environment.ExitCode = Register(args);
				return;
			}
			AgentManagerService service = new AgentManagerService();
			if (IsConsole(args))
			{
				service.RunInForeground(args);
			}
			else
			{
				ServiceBase.Run(service);
			}
		}

		/// <summary>
		/// An argument decides, since Environment.UserInteractive is true under mono-service too.
		/// </summary>
		public static bool IsConsole(string[] args)
		{
			foreach (string arg in args)
			{
				if (String.Equals(arg, "--console", StringComparison.OrdinalIgnoreCase) || String.Equals(arg, "-c", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when the setup runs the program to install (/i) or uninstall (/u) its service.
		/// </summary>
		public static bool IsRegistration(string[] args)
		{
			foreach (string arg in args)
			{
				if (String.Equals(arg, "/i", StringComparison.OrdinalIgnoreCase) || String.Equals(arg, "/u", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Installs or uninstalls the running program's service through its installer class, with
		/// the arguments that the setup passes: <c>/i /q /LogFile:"..." /UserName:"..." /Password:"..."</c>
		/// or <c>/u /q /LogFile:"..."</c>. /u is InstallHelper's own switch; a Name:value switch is
		/// handed to the install context as Name=value, the form it reads, and /q as LogToConsole=false.
		/// Returns the exit code that the setup reads: 0 when done, else 1 with the error on the output.
		/// </summary>
		public static int Register(string[] args)
		{
			List<string> installArgs = new List<string>();
			foreach (string arg in args)
			{
				int colon = arg.IndexOf(':');
				if (String.Equals(arg, "/q", StringComparison.OrdinalIgnoreCase))
				{
					installArgs.Add("/LogToConsole=false");
				}
				else if (!String.Equals(arg, "/i", StringComparison.OrdinalIgnoreCase))
				{
					installArgs.Add(colon > 0 && (arg.IndexOf('=') < 0 || colon < arg.IndexOf('=')) ? arg.Substring(0, colon) + "=" + arg.Substring(colon + 1) : arg);
				}
			}
			installArgs.Add(Assembly.GetEntryAssembly().Location);

			try
			{
				ManagedInstallerClass.InstallHelper(installArgs.ToArray());
				return 0;
			}
			catch (Exception e)
			{
				Console.WriteLine("{0} of {1} as a Windows service failed: {2}", installArgs.Contains("/u") ? "Uninstall" : "Install", Assembly.GetEntryAssembly().GetName().Name, e);
				return 1;
			}
		}
	}
}
