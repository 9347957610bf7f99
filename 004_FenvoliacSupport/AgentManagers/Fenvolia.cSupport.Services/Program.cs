using System;
using System.ServiceProcess;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// Fenvolia.cSupport.Services.exe. With --console (or -c) it runs in the foreground until
	/// Enter or Ctrl+C; otherwise it is the service, started by mono-service (or the Windows
	/// service control manager).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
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
	}
}
