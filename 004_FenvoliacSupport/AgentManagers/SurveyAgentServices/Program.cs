using System;
using System.ServiceProcess;

namespace Fenvolia.cSupport.SurveyAgentManager
{
	/// <summary>
	/// SurveyAgentServices.exe. With --console (or -c) it runs in the foreground until Enter or
	/// Ctrl+C; with /i or /u it registers or unregisters itself as the Windows service, as the setup
	/// runs it; otherwise it is the service, started by mono-service.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (Fenvolia.cSupport.AgentManager.Program.IsRegistration(args))
			{
				Environment.ExitCode = Fenvolia.cSupport.AgentManager.Program.Register(args);
				return;
			}
			SurveyAgentService service = new SurveyAgentService();
			if (Fenvolia.cSupport.AgentManager.Program.IsConsole(args))
			{
				service.RunInForeground(args);
			}
			else
			{
				ServiceBase.Run(service);
			}
		}
	}
}
