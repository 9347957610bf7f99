using System;
using System.ServiceProcess;

namespace Fenvolia.cSupport.SurveyAgentManager
{
	/// <summary>
	/// SurveyAgentServices.exe. With --console (or -c) it runs in the foreground until Enter or
	/// Ctrl+C; otherwise it is the service, started by mono-service.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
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
