using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Fenvolia.cSupport.SurveyAgentManager
{
	/// <summary>
	/// Registers the c.Survey Agent Manager as the Windows service that the setup starts and
	/// uninstalls (cSurveyAgentMgr), run as the account that the setup hands over (/UserName and
	/// /Password, which ServiceProcessInstaller reads from the install context).
	/// </summary>
	[RunInstaller(true)]
	public class SurveyAgentInstaller : Installer
	{
		public SurveyAgentInstaller()
		{
			this.Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.User });
			this.Installers.Add(new ServiceInstaller { ServiceName = SurveyAgentService.Name, DisplayName = "c.Survey Agent Manager", StartType = ServiceStartMode.Automatic });
		}
	}
}
