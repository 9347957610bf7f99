namespace Fenvolia.cSupport.Setup.Properties
{
	/// <summary>
	/// The setup program's settings (cSupportSetup.exe.config, section
	/// Fenvolia.cSupport.Setup.Properties.Settings); a setting not in the file has its default.
	/// </summary>
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// Seconds that a database statement (a setup script) and a connection may take.
		/// </summary>
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("600")]
		public int StatementTimeout
		{
			get { return ((int)(this["StatementTimeout"])); }
		}
	}
}
