using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Fenvolia.cSupport.AgentManager;
using Fenvolia.cSupport.Workflow.ServiceModel;
using Fenvolia.LoggingManagement;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The approval workflow service that the c.Support Agent Manager hosts when it starts. Mono's
	/// System.Workflow assemblies are empty, so here the workflow runtime behind it can't run.
	/// </summary>
	[Trait("Process", "Own")]
	public class WorkflowHostTests : IClassFixture<AgentDatabase>
	{
		private const string Address = "net.pipe://localhost/Fenvolia.cSupport/WorkflowService";

		private readonly AgentDatabase db;

		public WorkflowHostTests(AgentDatabase db)
		{
			this.db = db;
		}

		/// <summary>The agent manager started and stopped as the service's host does, with logging at Information.</summary>
		private sealed class StartedManager : AgentManagerService
		{
			// The module that the fixture read before SysConfig loaded (a second read of the section returns nothing then).
			private readonly ILoggingManagementConfigurationProvider logging = LoggingManager.ConfigurationProvider;

			public void Start()
			{
				this.OnStart(new string[0]);
			}

			public void Halt()
			{
				this.OnStop();
			}

			protected override void OnConfigurationLoaded()
			{
				LoggingManager.ConfigurationProvider = this.logging;
				this.logging.GetConfig().Level = LogEntryLevel.Informational;
				base.OnConfigurationLoaded();
			}
		}

		private int Logged(string type, string entry)
		{
			return Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [EVENT_LOG_ENTRY] WHERE [TYPE] = @p0 AND [ENTRY] LIKE @p1", type, entry));
		}

		[Fact]
		public void The_agent_manager_opens_the_workflow_service_logs_that_the_runtime_cannot_run_and_runs_its_agents()
		{
			ILoggingManagementConfigurationProvider logging = LoggingManager.ConfigurationProvider;
			StartedManager manager = new StartedManager();
			manager.Start();
			try
			{
				// An agent has run once it has a next run.
				for (int i = 0; i < 600 && (this.Logged("Error", "%could not run the workflow runtime%") == 0 || this.Logged("Informational", "%hosts the approval workflow service%") == 0 || manager.Jobs.Single(j => j.Name == "Ticket Scheduling").NextRun == DateTime.MinValue); i++)
				{
					Thread.Sleep(100);
				}
			}
			finally
			{
				manager.Halt();
				LoggingManager.ConfigurationProvider = logging;
			}

			Assert.Equal(1, this.Logged("Informational", "cSupportAgentMgr hosts the approval workflow service at " + Address + "; the workflow runtime starts."));
			Assert.Equal(1, this.Logged("Error", "%cSupportAgentMgr could not run the workflow runtime%System.Workflow.Runtime.WorkflowRuntime%"));
			Assert.NotEqual(DateTime.MinValue, manager.Jobs.Single(j => j.Name == "Ticket Scheduling").NextRun);
			// The endpoint through which c.Support reaches the service names the address it is hosted at.
			Assert.Equal(new Uri(Address), new ChannelFactory<IWorkflowService>("NetNamedPipeBinding_IWorkflowService").Endpoint.Address.Uri);
		}
	}
}
