/*
 * Runs the agents as one service. CreateJobs hands the base class a list of AgentJob entries, each
 * with a name, an on/off test, an interval in minutes, a start-time source and the action to run.
 * Each action builds a fresh handler or service, attaches a handler that publishes its per-item
 * errors through AgentJob.Publish under the job's name, and makes one pass. The
 * OnConfigurationLoaded override also opens a WCF host for WorkflowService and runs the workflow
 * runtime on a background thread, and OnStop closes both after the base has stopped. workflowHost
 * and workflowRuntime are the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

using Fenvolia.cSupport.AgentServices.ApprovalReminders;
using Fenvolia.cSupport.AgentServices.ChangeNotifications;
using Fenvolia.cSupport.AgentServices.CMDB;
using Fenvolia.cSupport.AgentServices.PurchaseNotifications;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Facade.AgentServices.Archive;
using Fenvolia.cSupport.Facade.AgentServices.AssetItemInventory;
using Fenvolia.cSupport.Facade.AgentServices.AssetReminders;
using Fenvolia.cSupport.Facade.AgentServices.AutoAssetCreate;
using Fenvolia.cSupport.Facade.AgentServices.DirectoryServices;
using Fenvolia.cSupport.Facade.AgentServices.EmailProcessing;
using Fenvolia.cSupport.Facade.AgentServices.IncidentNotifications;
using Fenvolia.cSupport.Facade.AgentServices.MiscellaneousTasks;
using Fenvolia.cSupport.Facade.AgentServices.ProblemNotifications;
using Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.AgentServices;
using Fenvolia.cSupport.Workflow.ServiceModel;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// "c.Support Agent Manager" (cSupportAgentMgr): the agents of the agents page, each joined to
	/// its handler as the page's Run button joins it, on the switch and interval that SysConfig
	/// gives it. The agents whose work is scheduled per definition in the database (directory
	/// definitions, asset and configuration item imports) and those the configuration names no
	/// interval for take their interval from the program's appSettings. The survey agent runs in
	/// the c.Survey Agent Manager. The manager also hosts the approval workflow service and its
	/// workflow runtime.
	/// </summary>
	public class AgentManagerService : AgentServiceBase
	{
		/// <summary>
		/// The service name given to the base constructor; it also heads the workflow messages
		/// published below.
		/// </summary>
		public const string Name = "cSupportAgentMgr";

		/// <summary>Minutes between checks for due Active Directory and LDAP definitions.</summary>
		public const string DirectoryDefinitionsIntervalSetting = "AgentManager.DirectoryDefinitionsMinutes";
		/// <summary>Minutes between checks for due asset integration definitions.</summary>
		public const string AssetImportIntervalSetting = "AgentManager.AssetImportMinutes";
		/// <summary>Minutes between checks for due configuration item integration definitions.</summary>
		public const string ConfigurationItemImportIntervalSetting = "AgentManager.ConfigurationItemImportMinutes";
		/// <summary>Minutes between runs of the automatic asset creation from inventory scans.</summary>
		public const string AutoAssetCreateIntervalSetting = "AgentManager.AutoAssetCreateMinutes";
		/// <summary>Minutes between sweeps of the incidents' SLA minute counters.</summary>
		public const string SlaStatisticsIntervalSetting = "AgentManager.SlaStatisticsMinutes";

		/// <summary>
		/// Null when the workflow service failed to open or after OnStop has closed it, which is
		/// what OnStop tests before calling Close.
		/// </summary>
		private ServiceHost workflowHost;
		/// <summary>
		/// The thread running ApprovalWorkflowHostService.Execute; OnStop uses IsAlive to decide
		/// whether to stop and join it.
		/// </summary>
		private Thread workflowRuntime;

		public AgentManagerService()
			: base(Name)
		{
		}

		/// <summary>
		/// The five appSettings intervals are read once, here, and captured by value in the job
		/// lambdas, so a change to them is seen only when CreateJobs runs again. Every SysConfig
		/// switch, interval and start time instead sits inside a lambda and is read whenever
		/// AgentJob calls it, so configuration changes reach the jobs without rebuilding the list.
		/// </summary>
		protected override IList<AgentJob> CreateJobs()
		{
			long directoryDefinitions = ReadSetting(DirectoryDefinitionsIntervalSetting);
			long assetImport = ReadSetting(AssetImportIntervalSetting);
			long configurationItemImport = ReadSetting(ConfigurationItemImportIntervalSetting);
			long autoAssetCreate = ReadSetting(AutoAssetCreateIntervalSetting);
			long slaStatistics = ReadSetting(SlaStatisticsIntervalSetting);

			// Each entry gives, in order: the name (also the name its errors are published under),
			// the on/off test, the interval in minutes, the start time (NoStartTime when there is
			// none) and the action. Jobs whose test is () => true can't be switched off here. The
			// Daily jobs all take AgentJob.MinutesPerDay as their interval, together with a
			// SysConfig start time. RunSchedules is wrapped in a lambda because it needs
			// arguments, while the other actions are method groups. The two directory definition
			// jobs share the single directoryDefinitions interval.
			return new List<AgentJob>
			{
				// SLA agent: escalations of incidents, and of changes with change management.
				new AgentJob("SLA", () => true, () => SysConfig.Agent.SlaThreshold, NoStartTime, RunIncidentEscalations),
				new AgentJob("Change SLA", () => SysConfig.Global.UseChangeManagement, () => SysConfig.Agent.SlaThreshold, NoStartTime, RunChangeEscalations),

				// Mail into incidents before the notification queues, so that what the SLA and e-mail
				// processing agents queue goes out in the same pass.
				new AgentJob("Email Processing", () => true, () => SysConfig.Agent.EmailProcessingThreshold, NoStartTime, RunEmailProcessing),

				// Notification agent: the queues of each module in use.
				new AgentJob("Incident Notification", () => true, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunIncidentNotifications),
				new AgentJob("Problem Notification", () => SysConfig.Global.UseProblemManagement, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunProblemNotifications),
				new AgentJob("Change Notification", () => SysConfig.Global.UseChangeManagement, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunChangeNotifications),
				new AgentJob("Purchase Notification", () => SysConfig.Global.UsePurchasing, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunPurchaseNotifications),
				new AgentJob("Service Contract Notification", () => SysConfig.Global.UseServiceContracts, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunServiceContractNotifications),
				new AgentJob("Configuration Item Notification", () => SysConfig.Global.UseCMDB, () => SysConfig.Agent.NotifyThreshold, NoStartTime, RunConfigurationItemNotifications),

				new AgentJob("Alert", () => true, () => SysConfig.Agent.AlertAgentThreshold, () => SysConfig.Agent.AlertAgentStartTime, RunAlerts),
				new AgentJob("Service Contract", () => SysConfig.Global.UseServiceContracts, () => SysConfig.Agent.ServiceContractAgentThreshold, () => SysConfig.Agent.ServiceContractAgentStartTime, RunServiceContracts),
				new AgentJob("Approval Reminder", () => SysConfig.Agent.ApprovalReminderAgentEnabled, () => SysConfig.Agent.ApprovalReminderAgentThreshold, () => SysConfig.Agent.ApprovalReminderAgentStartTime, RunApprovalReminders),
				new AgentJob("Ticket Scheduling", () => true, () => SysConfig.Agent.SchedulingThreshold, NoStartTime, () => RunSchedules("Ticket Scheduling", ScheduledEntityType.Ticket)),
				new AgentJob("Change Scheduling", () => SysConfig.Global.UseChangeManagement, () => SysConfig.Agent.ChangeSchedulingThreshold, NoStartTime, () => RunSchedules("Change Scheduling", ScheduledEntityType.Change)),

				// Directory synchronisation: the agents page's Domino, CRM and remote database agents,
				// and the Active Directory and LDAP definitions, which the handler runs when each is
				// due on its own threshold (the LDAP searches end in the background and log their own
				// errors).
				new AgentJob("Domino Directory Synchronization", () => SysConfig.Directory.Syncronization.NABSyncEnabled, () => SysConfig.Agent.NABSyncThreshold, () => SysConfig.Agent.NABSyncStartTime, RunDominoSync),
				new AgentJob("Microsoft CRM Synchronization", () => SysConfig.Directory.Syncronization.CRMSyncEnabled, () => SysConfig.Agent.CRMSyncThreshold, () => SysConfig.Agent.CRMSyncStartTime, RunCrmSync),
				new AgentJob("Remote Database Synchronization", () => SysConfig.Directory.Syncronization.RDBSyncEnabled, () => SysConfig.Agent.RDBSyncThreshold, () => SysConfig.Agent.RDBSyncStartTime, RunRdbSync),
				new AgentJob("Active Directory Synchronization", () => true, () => directoryDefinitions, NoStartTime, () => new ForeignDirectory(ForeignDirectoryTypes.AD).Sync()),
				new AgentJob("LDAP Synchronization", () => true, () => directoryDefinitions, NoStartTime, () => new ForeignDirectory(ForeignDirectoryTypes.LDAP).Sync()),

				// Agents that run once a day at their start time.
				new AgentJob("Database Maintenance", () => SysConfig.Agent.DbMaintenanceEnabled, Daily, () => SysConfig.Agent.DbMaintenanceStartTime, CleanUpService.Execute),
				new AgentJob("Archive", () => SysConfig.Agent.IncidentArchivingEnabled, Daily, () => SysConfig.Agent.ArchiveIncidentStartTime, ArchiveService.Execute),
				new AgentJob("Followup Reminder", () => SysConfig.Agent.IncidentFollowupRemindersEnabled, Daily, () => SysConfig.Agent.IncidentFollowupReminderStartTime, FollowUpReminderSender.Execute),
				new AgentJob("Asset Reminder", () => SysConfig.Agent.AssetRemindersEnabled, Daily, () => SysConfig.Agent.AssetReminderStartTime, RunAssetReminders),
				new AgentJob("Asset Low Unit Count Notification", () => SysConfig.Agent.AssetItemInventoryAgentEnabled, Daily, () => SysConfig.Agent.AssetItemInventoryAgentStartTime, RunItemInventoryNotifications),
				new AgentJob("License Management", () => SysConfig.Agent.LicenseManagementEnabled, Daily, () => SysConfig.Agent.LicenseManagementStartTime, RunLicenseManagement),
				new AgentJob("Configuration Item Reminder", () => SysConfig.Agent.ConfigurationItemRemindersEnabled, Daily, () => SysConfig.Agent.ConfigurationItemReminderStartTime, RunConfigurationItemReminders),

				new AgentJob("Configuration Item Auto Create", () => SysConfig.Agent.ConfigurationItemAutoCreatesEnabled, () => SysConfig.Agent.ConfigurationItemAutoCreateThreshold, () => SysConfig.Agent.ConfigurationItemAutoCreateStartTime, ConfigurationItemAutoCreateService.Execute),
				new AgentJob("Configuration Item Group Synchronization", () => SysConfig.Agent.ConfigurationItemGroupSyncEnabled, () => SysConfig.Agent.ConfigurationItemGroupSyncThreshold, () => SysConfig.Agent.ConfigurationItemGroupSyncStartTime, ConfigurationItemGroupSyncService.Execute),
				new AgentJob("Auto Asset Create from Inventory Scan", () => SysConfig.Agent.AutoAssetCreateEnabled, () => autoAssetCreate, NoStartTime, AutoAssetCreater.Execute),
				new AgentJob("Asset Import", () => true, () => assetImport, NoStartTime, RunAssetImport),
				new AgentJob("Configuration Item Import", () => true, () => configurationItemImport, NoStartTime, RunConfigurationItemImport),
				new AgentJob("SLA Statistics", () => true, () => slaStatistics, NoStartTime, RunSlaStatistics),
			};
		}

		#region Approval workflow

		/// <summary>
		/// Opens the approval workflow service (IWorkflowService, which c.Support reaches through the
		/// endpoint "NetNamedPipeBinding_IWorkflowService") at the address that the program's
		/// configuration gives it, and starts the workflow runtime behind it on its own thread, where
		/// ApprovalWorkflowHostService.Execute runs it until the manager stops. A failure of either is
		/// published, and the agents run on.
		/// </summary>
		protected override void OnConfigurationLoaded()
		{
			// Only the host is guarded here. The runtime thread below starts even when the host
			// has failed, and RunWorkflowRuntime reports a runtime failure itself.
			try
			{
				// ServiceHost takes the endpoints, bindings and address for WorkflowService from
				// the service entry in the program's configuration file.
				this.workflowHost = new ServiceHost(typeof(WorkflowService));
				this.workflowHost.Open();
				// Open throws when the service has no endpoints, so Endpoints[0] exists by this
				// point and holds the first configured endpoint's address.
				LoggingManager.Publish(String.Format("{0} hosts the approval workflow service at {1}; the workflow runtime starts.", Name, this.workflowHost.Description.Endpoints[0].Address), LogEntryLevel.Informational);
			}
			catch (Exception ex)
			{
				// Cleared so that OnStop won't call Close on a host that never opened.
				this.workflowHost = null;
				ExceptionManager.Publish(new FenvoliaException(String.Format("{0} could not open the approval workflow service; the agents run on.", Name), ex));
			}
			this.workflowRuntime = new Thread(RunWorkflowRuntime);
			this.workflowRuntime.Name = "Approval workflow runtime";
			// A background thread doesn't keep the process alive if OnStop never joins it.
			this.workflowRuntime.IsBackground = true;
			this.workflowRuntime.Start();
		}

		/// <summary>
		/// Runs on workflowRuntime. The catch keeps an exception from escaping the thread, which in
		/// .NET would end the whole process, so the agents keep running.
		/// </summary>
		private static void RunWorkflowRuntime()
		{
			try
			{
				// OnStop joins this thread after calling ApprovalWorkflowHostService.Stop, so a
				// stop waits for this call to return.
				ApprovalWorkflowHostService.Execute();
			}
			catch (Exception ex)
			{
				ExceptionManager.Publish(new FenvoliaException(String.Format("{0} could not run the workflow runtime, so approvals can't start or be answered; the agents run on.", Name), ex));
			}
		}

		/// <summary>
		/// Once the agents have stopped, the approval workflow service closes and the workflow runtime stops.
		/// </summary>
		protected override void OnStop()
		{
			// The agents are stopped before the workflow service and runtime are taken down.
			base.OnStop();
			if (this.workflowHost != null)
			{
				this.workflowHost.Close();
				this.workflowHost = null;
			}
			// IsAlive is false when Execute has already returned or thrown, and then there is
			// nothing to stop or join.
			if (this.workflowRuntime != null && this.workflowRuntime.IsAlive)
			{
				ApprovalWorkflowHostService.Stop();
				// Join has no timeout, so the stop blocks until the runtime's Execute returns.
				this.workflowRuntime.Join();
			}
			// Cleared in every case, so a second OnStop does nothing with the thread.
			this.workflowRuntime = null;
		}

		#endregion

		/// <summary>
		/// The start-time source for jobs that are given none; it always returns null.
		/// </summary>
		private static string NoStartTime()
		{
			return null;
		}

		/// <summary>
		/// The interval source for the once-a-day jobs, which all share AgentJob.MinutesPerDay
		/// through this one method.
		/// </summary>
		private static long Daily()
		{
			return AgentJob.MinutesPerDay;
		}

		#region SLA

		/// <summary>
		/// The SLA, notification, email, alert, contract, reminder, scheduling and import actions
		/// all follow this shape: a new service per run, an error handler attached before the run
		/// starts, then one processing call. Because the service is new each time, the handler is
		/// discarded with it and handlers never pile up across runs.
		/// </summary>
		private static void RunIncidentEscalations()
		{
			IncidentEscalationService service = new IncidentEscalationService();
			// The incident number goes into the message only when there is an incident that isn't
			// new; for a null or new incident the text falls back to the generic one. For example,
			// a saved incident numbered 42 gives "for incident number 42:", and a null incident
			// gives "when handling SLAs:".
			service.IncidentProcessError += (sender, e) => AgentJob.Publish("SLA",
				e.Incident != null && !e.Incident.IsNew ? String.Format("An error occurred when handling SLAs for incident number {0}:", e.Incident.Number) : "An error occurred when handling SLAs:",
				e.Exception);
			service.ProcessIncidents();
		}

		private static void RunChangeEscalations()
		{
			ChangeEscalationService service = new ChangeEscalationService();
			// The same choice as for incidents: the change number appears only for a change that
			// exists and isn't new.
			service.ChangeProcessError += (sender, e) => AgentJob.Publish("Change SLA",
				e.Change != null && !e.Change.IsNew ? String.Format("An error occurred when handling SLAs for change number {0}:", e.Change.Number) : "An error occurred when handling SLAs:",
				e.Exception);
			service.ProcessChanges();
		}

		private static void RunSlaStatistics()
		{
			StatisticsService service = new StatisticsService();
			// The message can't say which incident's counters failed; only the exception is passed
			// on.
			service.IncidentStatisticsError += (sender, e) => AgentJob.Publish("SLA Statistics", "An error occurred while updating the SLA counters of an incident:", e.Exception);
			service.UpdateCounters();
		}

		#endregion

		#region Notifications

		private static void RunIncidentNotifications()
		{
			IncidentNotificationHandler handler = new IncidentNotificationHandler();
			// Each notification job publishes its handler's per-notification errors under its own
			// job name, and the texts say the remaining notifications were still processed.
			handler.Error += (sender, e) => AgentJob.Publish("Incident Notification", "An incident notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		private static void RunProblemNotifications()
		{
			ProblemNotificationHandler handler = new ProblemNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Problem Notification", "A problem notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		private static void RunChangeNotifications()
		{
			ChangeNotificationHandler handler = new ChangeNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Change Notification", "A change notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		private static void RunPurchaseNotifications()
		{
			PurchaseNotificationHandler handler = new PurchaseNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Purchase Notification", "A purchase notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		private static void RunServiceContractNotifications()
		{
			ServiceContractNotificationHandler handler = new ServiceContractNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Service Contract Notification", "A service contract notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		private static void RunConfigurationItemNotifications()
		{
			ConfigurationItemNotificationHandler handler = new ConfigurationItemNotificationHandler();
			// Runs only while SysConfig.Global.UseCMDB is on, as the job's on/off test in the list
			// shows.
			handler.Error += (sender, e) => AgentJob.Publish("Configuration Item Notification", "A configuration item notification could not be sent; the others have been processed.", e.Exception);
			handler.Execute();
		}

		#endregion

		private static void RunEmailProcessing()
		{
			EmailProcessor processor = new EmailProcessor();
			// The sender and subject come from the event args, and String.Format writes a null for
			// either as empty text, leaving "" inside the quotes.
			processor.Error += (sender, e) => AgentJob.Publish("Email Processing",
				String.Format("An error occurred while processing an email from {0} with a subject of \"{1}\":", e.EmailFrom, e.EmailSubject),
				e.Exception);
			processor.ProcessIncidentEmails();
		}

		/// <summary>
		/// The one always-on job with both an interval and a start time; its message names no
		/// alert.
		/// </summary>
		private static void RunAlerts()
		{
			AlertProcessingService service = new AlertProcessingService();
			service.AlertProcessError += (sender, e) => AgentJob.Publish("Alert", "An alert could not be processed:", e.Exception);
			service.ProcessAlerts();
		}

		private static void RunServiceContracts()
		{
			ServiceContractProcessingService service = new ServiceContractProcessingService();
			service.ServiceContractProcessError += (sender, e) => AgentJob.Publish("Service Contract", "A service contract could not be processed:", e.Exception);
			service.ProcessServiceContracts();
		}

		/// <summary>
		/// Switched by ApprovalReminderAgentEnabled rather than by a module flag.
		/// </summary>
		private static void RunApprovalReminders()
		{
			ApprovalReminderNotificationHandler handler = new ApprovalReminderNotificationHandler();
			handler.ApprovalReminderError += (sender, e) => AgentJob.Publish("Approval Reminder", "An approval reminder could not be sent; the others have been sent.", e.Exception);
			handler.SendReminders();
		}

		/// <summary>
		/// Shared by the ticket and change scheduling jobs. The error lambda captures agentName, so
		/// failures are published under the calling job; for example, RunSchedules("Change
		/// Scheduling", ScheduledEntityType.Change) reports as Change Scheduling.
		/// </summary>
		private static void RunSchedules(string agentName, ScheduledEntityType scheduledWorkItem)
		{
			SchedulingService service = new SchedulingService();
			service.ScheduleProcessError += (sender, e) => AgentJob.Publish(agentName, "A schedule could not be processed:", e.Exception);
			service.ProcessSchedules(scheduledWorkItem);
		}

		#region Directory synchronisation

		/// <summary>
		/// Each synchronisation builds a new ForeignDirectory and copies its settings from
		/// SysConfig at run time, so a changed path, user or password takes effect on the next run.
		/// No error handler is attached here, so exceptions from Sync leave this method.
		/// </summary>
		private static void RunDominoSync()
		{
			ForeignDirectory directory = new ForeignDirectory(ForeignDirectoryTypes.LotusNotes);
			directory.Path = SysConfig.Directory.Syncronization.NABSearchRoot;
			// LDAP filter that matches only directory entries with a mail attribute, as the agents page sets it.
			directory.Filter = "(&(mail=*))";
			directory.Username = SysConfig.Directory.Syncronization.NABUsername;
			directory.Password = SysConfig.Directory.Syncronization.NABPassword;
			directory.Sync();
		}

		private static void RunCrmSync()
		{
			ForeignDirectory directory = new ForeignDirectory(ForeignDirectoryTypes.MicrosoftCRM);
			directory.CRM_Server = SysConfig.Directory.Syncronization.CRMServerAddress;
			directory.CRM_Database = SysConfig.Directory.Syncronization.CRMDatabaseName;
			directory.CRM_Username = SysConfig.Directory.Syncronization.CRMSqlUserName;
			directory.CRM_Password = SysConfig.Directory.Syncronization.CRMSqlPassword;
			directory.Sync();
		}

		private static void RunRdbSync()
		{
			ForeignDirectory directory = new ForeignDirectory(ForeignDirectoryTypes.RelationalDatabase);
			directory.RDB_ConnectionString = SysConfig.Directory.Syncronization.RDBConnectionString;
			directory.RDB_Query = SysConfig.Directory.Syncronization.RDBQuery;
			directory.RDB_MappedColumns = SysConfig.Directory.Syncronization.RDBColumData.ColumnList.MappedColumns;
			directory.RDB_EudAccessEnabled = SysConfig.Directory.Syncronization.RDBEudAccessEnabled;
			directory.Sync();
		}

		#endregion

		#region Assets and configuration items

		private static void RunAssetReminders()
		{
			ReminderNotificationHandler handler = new ReminderNotificationHandler();
			// These reminder and notification handlers report only a message. The exception
			// argument is null, so the published entry carries the text alone.
			handler.Error += (sender, e) => AgentJob.Publish("Asset Reminder", e.Message, null);
			handler.SendReminders();
		}

		private static void RunItemInventoryNotifications()
		{
			ItemInventoryNotificationHandler handler = new ItemInventoryNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Asset Low Unit Count Notification", e.Message, null);
			handler.SendNotifications();
		}

		private static void RunLicenseManagement()
		{
			LicenseManagementService service = new LicenseManagementService();
			// LicenseManagementService.Error takes a one-argument delegate, so this lambda has no
			// sender.
			service.Error += e => AgentJob.Publish("License Management", e.Message, null);
			service.EvaluateLicenses();
		}

		private static void RunConfigurationItemReminders()
		{
			ConfigurationItemReminderNotificationHandler handler = new ConfigurationItemReminderNotificationHandler();
			handler.Error += (sender, e) => AgentJob.Publish("Configuration Item Reminder", e.Message, null);
			handler.SendReminders();
		}

		private static void RunAssetImport()
		{
			// Its interval is assetImport, read once in CreateJobs, so a new AssetImportMinutes
			// value needs the job list rebuilt.
			AssetImportService service = new AssetImportService();
			service.AssetImportProcessError += (sender, e) => AgentJob.Publish("Asset Import", "An asset integration definition could not be imported:", e.Exception);
			service.PerformAssetImport();
		}

		private static void RunConfigurationItemImport()
		{
			// The same shape as the asset import, on the configurationItemImport interval.
			ConfigurationItemImportService service = new ConfigurationItemImportService();
			service.ConfigurationItemImportProcessError += (sender, e) => AgentJob.Publish("Configuration Item Import", "A configuration item integration definition could not be imported:", e.Exception);
			service.PerformConfigurationItemImport();
		}

		#endregion
	}
}
