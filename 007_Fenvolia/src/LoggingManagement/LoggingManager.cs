using System;
using System.Collections.Specialized;
using System.Diagnostics;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Publishes log messages to every publisher that the configuration provider names. A
	/// publisher that fails does not stop the others; its failure and the message go to the trace.
	/// </summary>
	public sealed class LoggingManager
	{
		private static DefaultConfigurationProvider configurationProvider;

		private LoggingManager() { }

		/// <summary>
		/// Where the publishers and their settings come from. Until one is set, the settings of
		/// the application's configuration file are used under the name "Fenvolia".
		/// </summary>
		public static DefaultConfigurationProvider ConfigurationProvider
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

		public static void Publish(string message, NameValueCollection additionalInfo, LogEntryLevel logEntryLevel)
		{
			Publish(message, additionalInfo, logEntryLevel, 0);
		}

		public static void Publish(string message, NameValueCollection additionalInfo, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			DefaultConfigurationProvider provider = ConfigurationProvider;
			foreach (ILoggingPublisher publisher in provider.GetPublishers(logEntryLevel))
			{
				try
				{
					publisher.Publish(message, additionalInfo, provider.GetSettings(publisher), logEntryLevel, eventIdentifier);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("{0} failed: {1}{2}{3}", publisher.GetType().Name, ex, Environment.NewLine, message), provider.ApplicationName);
				}
			}
		}
	}
}
