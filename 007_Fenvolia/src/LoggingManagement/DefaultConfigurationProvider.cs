using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Reads the logging publishers of an application from the appSettings of its configuration
	/// file. "Logging.Publishers" lists the publishers' type names, separated by semicolons;
	/// "Logging.Level" is the least severe level published (Warning by default); each setting
	/// "Logging.{TypeName}.{key}" is handed to that publisher as "key", and every publisher gets
	/// "applicationName". With no publisher listed, messages go to the trace.
	/// </summary>
	public class DefaultConfigurationProvider
	{
		private readonly string applicationName;
		private List<ILoggingPublisher> publishers;
		private Dictionary<Type, NameValueCollection> settings = new Dictionary<Type, NameValueCollection>();
		private LogEntryLevel level = LogEntryLevel.Warning;

		public DefaultConfigurationProvider(string applicationName)
		{
			this.applicationName = applicationName;
		}

		public string ApplicationName
		{
			get { return applicationName; }
		}

		/// <summary>
		/// The publishers for a message of the level: none when it is less severe than the
		/// configured level.
		/// </summary>
		public IList<ILoggingPublisher> GetPublishers(LogEntryLevel logEntryLevel)
		{
			if (publishers == null)
			{
				Load();
			}
			return logEntryLevel <= level ? publishers : new List<ILoggingPublisher>();
		}

		public NameValueCollection GetSettings(ILoggingPublisher publisher)
		{
			NameValueCollection values;
			return settings.TryGetValue(publisher.GetType(), out values) ? values : new NameValueCollection();
		}

		private void Load()
		{
			NameValueCollection appSettings = ConfigurationManager.AppSettings;
			List<ILoggingPublisher> loaded = new List<ILoggingPublisher>();
			if (!string.IsNullOrEmpty(appSettings["Logging.Level"]))
			{
				level = (LogEntryLevel)Enum.Parse(typeof(LogEntryLevel), appSettings["Logging.Level"], true);
			}
			foreach (string typeName in (appSettings["Logging.Publishers"] ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Type type = Type.GetType(typeName.Trim(), true);
				NameValueCollection values = new NameValueCollection();
				values["applicationName"] = applicationName;
				string prefix = "Logging." + type.Name + ".";
				foreach (string key in appSettings.AllKeys)
				{
					if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					{
						values[key.Substring(prefix.Length)] = appSettings[key];
					}
				}
				settings[type] = values;
				loaded.Add((ILoggingPublisher)Activator.CreateInstance(type));
			}
			if (loaded.Count == 0)
			{
				loaded.Add(new TracePublisher());
				settings[typeof(TracePublisher)] = new NameValueCollection();
			}
			publishers = loaded;
		}

		/// <summary>
		/// Writes messages to the trace when no publisher is configured.
		/// </summary>
		private sealed class TracePublisher : ILoggingPublisher
		{
			public void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
			{
				Trace.WriteLine(string.Format("{0} {1}: {2}", logEntryLevel, eventIdentifier, message));
			}
		}
	}
}
