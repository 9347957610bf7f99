using System;
using System.Configuration;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Reads the module of the given name from the loggingManagement section of the program's own
	/// configuration file (see LoggingManagementSectionHandler).
	/// </summary>
	public class DefaultConfigurationProvider : ILoggingManagementConfigurationProvider
	{
		private const string SECTION_NAME = "loggingManagement";

		private readonly string name;
		private ConfigurationSettingsModule module;

		public DefaultConfigurationProvider(string name)
		{
			this.name = name;
		}

		public ConfigurationSettingsModule GetConfig()
		{
			if (module == null)
			{
				RefreshConfig();
			}
			return module;
		}

		public void RefreshConfig()
		{
			ConfigurationManager.RefreshSection(SECTION_NAME);
			ConfigurationSettingsModules modules = ConfigurationManager.GetSection(SECTION_NAME) as ConfigurationSettingsModules;
			if (modules != null)
			{
				foreach (ConfigurationSettingsModule candidate in modules)
				{
					if (string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase))
					{
						module = candidate;
					}
				}
			}
		}
	}
}
