using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// The logging settings of one application: the least severe level it publishes and its
	/// publishers, each with the settings handed to it.
	/// </summary>
	public class ConfigurationSettingsModule
	{
		private string name;
		private LogEntryLevel level = LogEntryLevel.Warning;
		private List<ConfigurationSettingsPublisher> publishers = new List<ConfigurationSettingsPublisher>();

		public ConfigurationSettingsModule(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public LogEntryLevel Level
		{
			get { return level; }
			set { level = value; }
		}

		public List<ConfigurationSettingsPublisher> Publishers
		{
			get { return publishers; }
		}
	}

	/// <summary>
	/// A publisher of a module and the settings it is given.
	/// </summary>
	public class ConfigurationSettingsPublisher
	{
		private ILoggingPublisher publisher;
		private NameValueCollection settings;

		public ConfigurationSettingsPublisher(ILoggingPublisher publisher, NameValueCollection settings)
		{
			this.publisher = publisher;
			this.settings = settings;
		}

		public ILoggingPublisher Publisher
		{
			get { return publisher; }
		}

		public NameValueCollection Settings
		{
			get { return settings; }
		}
	}

	/// <summary>
	/// The modules of a loggingManagement section.
	/// </summary>
	public class ConfigurationSettingsModules : List<ConfigurationSettingsModule>
	{
	}
}
