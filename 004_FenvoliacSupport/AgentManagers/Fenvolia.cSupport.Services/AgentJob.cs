using System;
using System.Globalization;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// One agent of an agent manager: a handler that runs on the interval and switch that the
	/// product's configuration gives it. The interval counts minutes, as on the agents page; 0 or
	/// less turns the agent off. From a day (1440 minutes) up, the agent runs at its start time
	/// ("23:30"), as the agents page shows the start time only for a daily interval. An agent
	/// without a start time first runs when the manager starts; one with a start time, at the next
	/// start time.
	/// </summary>
	public class AgentJob
	{
		/// <summary>The interval of an agent that the configuration gives only a start time.</summary>
		public const long MinutesPerDay = 1440;

		private readonly string name;
		private readonly Func<bool> enabled;
		private readonly Func<long> interval;
		private readonly Func<string> startTime;
		private readonly Action run;

		private string schedule;
		private DateTime nextRun;

		/// <summary>
		/// The delegates are read on every check, so a change saved on the agents page applies
		/// once the manager has refreshed SysConfig.
		/// </summary>
		/// <param name="name">The agent's name in the log ("Notification", "SLA").</param>
		/// <param name="enabled">The agent's switch.</param>
		/// <param name="interval">Minutes between runs.</param>
		/// <param name="startTime">The time of day of a daily run, or null.</param>
		/// <param name="run">Creates the handler, joins its error events and runs it.</param>
		public AgentJob(string name, Func<bool> enabled, Func<long> interval, Func<string> startTime, Action run)
		{
			this.name = name;
			this.enabled = enabled;
			this.interval = interval;
			this.startTime = startTime;
			this.run = run;
		}

		public string Name
		{
			get { return this.name; }
		}

		public bool Enabled
		{
			get { return this.enabled() && this.interval() > 0; }
		}

		/// <summary>
		/// When the agent runs next; MinValue while it is off or not yet scheduled.
		/// </summary>
		public DateTime NextRun
		{
			get { return this.nextRun; }
		}

		/// <summary>
		/// Runs the agent when it is on and its time has come, and schedules the next run. A new
		/// interval or start time reschedules it from now.
		/// </summary>
		/// <returns>Whether the agent ran.</returns>
		public bool RunIfDue(DateTime now)
		{
			if (!this.Enabled)
			{
				this.schedule = null;
				this.nextRun = DateTime.MinValue;
				return false;
			}

			long minutes = this.interval();
			TimeSpan? time = minutes >= MinutesPerDay ? ParseTime(this.startTime()) : null;
			string current = String.Format("{0}@{1}", minutes, time);

			if (current != this.schedule)
			{
				this.schedule = current;
				this.nextRun = time.HasValue ? Next(now, minutes, time) : now;
			}

			if (now < this.nextRun)
			{
				return false;
			}

			this.nextRun = Next(now, minutes, time);
			this.Run();
			return true;
		}

		/// <summary>
		/// Runs the agent once. Nothing is thrown: a failure of the whole run is published, and
		/// the handler's own error events publish the failures of single items.
		/// </summary>
		public void Run()
		{
			try
			{
				LoggingManager.Publish(String.Format("The {0} agent is running.", this.name), LogEntryLevel.Debug);
				this.run();
			}
			catch (Exception ex)
			{
				Publish(this.name, "The agent stopped with an error.", ex);
			}
		}

		/// <summary>
		/// Publishes an error of the agent: the text, then the exception as ExceptionManager
		/// describes it, when there is one.
		/// </summary>
		public static void Publish(string agentName, string message, Exception exception)
		{
			string entry = String.Format("{0} agent: {1}", agentName, message);
			if (exception != null)
			{
				entry = String.Concat(entry, Environment.NewLine, ExceptionManager.BuildMessage(exception));
			}
			LoggingManager.Publish(entry, LogEntryLevel.Error);
		}

		/// <summary>
		/// The first run after now: the next start time, stepped on by the interval, or now plus
		/// the interval.
		/// </summary>
		private static DateTime Next(DateTime now, long minutes, TimeSpan? time)
		{
			if (!time.HasValue)
			{
				return now.AddMinutes(minutes);
			}

			DateTime next = now.Date.Add(time.Value);
			while (next <= now)
			{
				next = next.AddMinutes(minutes);
			}
			return next;
		}

		/// <summary>
		/// Start times are stored as text ("5:30", "23:00"); one that does not read as a time
		/// leaves the agent on its interval alone.
		/// </summary>
		private static TimeSpan? ParseTime(string text)
		{
			TimeSpan time;
			DateTime date;
			if (String.IsNullOrEmpty(text))
			{
				return null;
			}
			if (TimeSpan.TryParse(text.Trim(), CultureInfo.InvariantCulture, out time) && time >= TimeSpan.Zero && time.TotalDays < 1)
			{
				return time;
			}
			if (DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out date))
			{
				return date.TimeOfDay;
			}
			return null;
		}
	}
}
