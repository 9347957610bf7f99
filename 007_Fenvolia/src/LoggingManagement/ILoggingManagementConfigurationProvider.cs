using System;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Supplies LoggingManager with the logging module of an application: its publishers and their
	/// settings.
	/// </summary>
	public interface ILoggingManagementConfigurationProvider
	{
		/// <summary>
		/// The module whose name is the provider's, or null when the configuration has none.
		/// </summary>
		ConfigurationSettingsModule GetConfig();

		/// <summary>
		/// Reads the configuration again.
		/// </summary>
		void RefreshConfig();
	}
}
