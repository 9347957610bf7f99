using System;
using System.Collections.Specialized;
using System.Diagnostics;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Publishes log messages to every publisher of the module that the configuration provider
	/// gives, and to the trace. A publisher that fails does not stop the others; its failure and the
	/// message go to the trace, as does a message when no module is configured.
	/// </summary>
	public sealed class LoggingManager
	{
		private static ILoggingManagementConfigurationProvider configurationProvider;

		private LoggingManager() { }

		/// <summary>
		/// Where the module comes from. Until one is set, the module named "Fenvolia" of the
		/// program's configuration file is used.
		/// </summary>
		public static ILoggingManagementConfigurationProvider ConfigurationProvider
		{
			get
			{
				if (configurationProvider == null)
				{
					configurationProvider = new DefaultConfigurationProvider("Fenvolia");
				}
				return configurationProvider;
			}
			set { configurationProvider = value; }
		}

		public static void Publish(string message)
		{
			Publish(message, null, LogEntryLevel.Error, 0);
		}

		public static void Publish(string message, LogEntryLevel logEntryLevel)
		{
			Publish(message, null, logEntryLevel, 0);
		}

		public static void Publish(string message, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			Publish(message, null, logEntryLevel, eventIdentifier);
		}

		public static void Publish(string message, NameValueCollection additionalInfo)
		{
			Publish(message, additionalInfo, LogEntryLevel.Error, 0);
		}

		public static void Publish(string message, NameValueCollection additionalInfo, LogEntryLevel logEntryLevel)
		{
			Publish(message, additionalInfo, logEntryLevel, 0);
		}

		public static void Publish(string message, NameValueCollection additionalInfo, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			ConfigurationSettingsModule module = ConfigurationProvider.GetConfig();
			if (module == null || module.Publishers.Count == 0)
			{
				Trace.WriteLine(string.Format("{0} {1}: {2}", logEntryLevel, eventIdentifier, message));
				return;
			}
			if (logEntryLevel > module.Level)
			{
				return;
			}
			// What is published goes to the trace too, which a program in the foreground shows (the agent managers' --console).
			Trace.WriteLine(string.Format("{0} {1}: {2}", logEntryLevel, eventIdentifier, message), module.Name);
			foreach (ConfigurationSettingsPublisher entry in module.Publishers)
			{
				try
				{
					entry.Publisher.Publish(message, additionalInfo, entry.Settings, logEntryLevel, eventIdentifier);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("{0} failed: {1}{2}{3}", entry.Publisher.GetType().Name, ex, Environment.NewLine, message), module.Name);
				}
			}
		}
	}
}
