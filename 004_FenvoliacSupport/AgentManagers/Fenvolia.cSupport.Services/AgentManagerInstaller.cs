using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// Registers the c.Support Agent Manager as the Windows service that the setup starts and
	/// uninstalls (cSupportAgentMgr), run as the account that the setup hands over (/UserName and
	/// /Password, which ServiceProcessInstaller reads from the install context).
	/// </summary>
	[RunInstaller(true)]
	public class AgentManagerInstaller : Installer
	{
		public AgentManagerInstaller()
		{
			this.Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.User });
			this.Installers.Add(new ServiceInstaller { ServiceName = AgentManagerService.Name, DisplayName = "c.Support Agent Manager", StartType = ServiceStartMode.Automatic });
		}
	}
}
