using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// A Windows service (under Mono, mono-service) that runs agents one after another on a worker
	/// thread. Every poll it loads SysConfig from the database, so switches and intervals saved on
	/// the agents page apply without a restart, then runs the agents that are due. Stopping waits
	/// for the agent that is running to finish.
	/// </summary>
	public abstract class AgentServiceBase : ServiceBase
	{
		/// <summary>The seconds between two checks of the agents (appSettings).</summary>
		public const string PollIntervalSetting = "AgentManager.PollSeconds";

		private readonly ManualResetEvent stopping = new ManualResetEvent(false);
		private Thread worker;
		private IList<AgentJob> jobs;
		private bool configurationFailed;

		protected AgentServiceBase(string serviceName)
		{
			this.ServiceName = serviceName;
			this.CanStop = true;
			this.CanShutdown = true;
			this.AutoLog = false;
		}

		/// <summary>The agents of this manager, in the order they run.</summary>
		public IList<AgentJob> Jobs
		{
			get
			{
				if (this.jobs == null)
				{
					this.jobs = this.CreateJobs();
				}
				return this.jobs;
			}
		}

		protected abstract IList<AgentJob> CreateJobs();

		/// <summary>
		/// Runs once on the worker, when the configuration has first loaded and before the agents'
		/// first pass: what a manager hosts besides its agents starts here. The agents alone, by default.
		/// </summary>
		protected virtual void OnConfigurationLoaded()
		{
		}

		/// <summary>
		/// Logging first, under the service's name, so that a failed SysConfig load is published.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			LoggingManager.ConfigurationProvider = new DefaultConfigurationProvider(this.ServiceName);
			this.stopping.Reset();
			this.worker = new Thread(this.Work);
			this.worker.Name = this.ServiceName;
			this.worker.Start();
		}

		protected override void OnStop()
		{
			this.stopping.Set();
			if (this.worker != null)
			{
				this.worker.Join();
				this.worker = null;
			}
			LoggingManager.Publish(String.Format("{0} stopped.", this.ServiceName), LogEntryLevel.Informational);
		}

		protected override void OnShutdown()
		{
			this.OnStop();
		}

		/// <summary>
		/// Runs the service in the foreground until Enter, Ctrl+C or SIGTERM. Without a console to
		/// read (input at its end), only the signals stop it.
		/// </summary>
		public void RunInForeground(string[] args)
		{
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				quit.Set();
			};
			Thread input = new Thread(delegate()
			{
				if (Console.ReadLine() != null)
				{
					quit.Set();
				}
			});
			input.IsBackground = true;
			WatchUnixSignals(quit);
			// What the logging manager publishes goes to the trace, and so does what it can't publish (the database unreachable).
			System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener(true));

			this.OnStart(args);
			Console.WriteLine("{0} is running. Press Enter or Ctrl+C to stop.", this.ServiceName);
			input.Start();
			quit.WaitOne();
			Console.WriteLine("{0} is stopping.", this.ServiceName);
			this.OnStop();
		}

		/// <summary>
		/// Mono raises CancelKeyPress only on a terminal: without one (nohup, timeout, kill) SIGINT
		/// and SIGTERM are caught through Mono.Posix, where it is there, so that they stop the
		/// program as Enter does.
		/// </summary>
		private static void WatchUnixSignals(ManualResetEvent quit)
		{
			Type signal = Type.GetType("Mono.Unix.UnixSignal, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
			if (signal == null)
			{
				return;
			}
			Type signum = signal.Assembly.GetType("Mono.Unix.Native.Signum");
			Array signals = Array.CreateInstance(signal, 2);
			signals.SetValue(Activator.CreateInstance(signal, Enum.Parse(signum, "SIGINT")), 0);
			signals.SetValue(Activator.CreateInstance(signal, Enum.Parse(signum, "SIGTERM")), 1);
			MethodInfo waitAny = signal.GetMethod("WaitAny", new Type[] { signals.GetType() });
			Thread watcher = new Thread(delegate()
			{
				waitAny.Invoke(null, new object[] { signals });
				quit.Set();
			});
			watcher.IsBackground = true;
			watcher.Start();
		}

		/// <summary>
		/// Reads a number of the program's appSettings; a missing or unreadable value gives 0,
		/// which keeps an agent with that interval off.
		/// </summary>
		protected static long ReadSetting(string key)
		{
			long value;
			return Int64.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : 0;
		}

		private void Work()
		{
			long seconds = ReadSetting(PollIntervalSetting);
			TimeSpan poll = TimeSpan.FromSeconds(seconds > 0 ? seconds : 60);
			bool started = false;

			do
			{
				if (this.LoadConfiguration())
				{
					// Published once the configuration has given the database its connection string.
					if (!started)
					{
						started = true;
						LoggingManager.Publish(String.Format("{0} started with {1} agents.", this.ServiceName, this.Jobs.Count), LogEntryLevel.Informational);
						this.OnConfigurationLoaded();
					}
					foreach (AgentJob job in this.Jobs)
					{
						if (this.stopping.WaitOne(0))
						{
							break;
						}
						job.RunIfDue(DateTime.Now);
					}
				}
			}
			while (!this.stopping.WaitOne(poll));
		}

		/// <summary>
		/// Loads SysConfig, as every check does before the agents run. Outside a web request the
		/// connection strings are read only by the path overload, from the program's own
		/// configuration file. A failure is published once, and its end once.
		/// </summary>
		/// <returns>Whether the configuration is loaded.</returns>
		public bool LoadConfiguration()
		{
			try
			{
				if (SysConfig.IsInitalized)
				{
					SysConfig.Refresh();
				}
				else
				{
					SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
				}

				if (this.configurationFailed)
				{
					this.configurationFailed = false;
					LoggingManager.Publish(String.Format("{0} has loaded its configuration again; the agents run.", this.ServiceName), LogEntryLevel.Warning);
				}
				return true;
			}
			catch (Exception ex)
			{
				if (!this.configurationFailed)
				{
					this.configurationFailed = true;
					ExceptionManager.Publish(new FenvoliaException(String.Format("{0} could not load its configuration; no agent runs until it can.", this.ServiceName), ex));
				}
				return false;
			}
		}
	}
}
