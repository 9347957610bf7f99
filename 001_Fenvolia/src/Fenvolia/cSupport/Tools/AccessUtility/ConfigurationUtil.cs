namespace Fenvolia.cSupport.Tools.AccessUtility
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web.Configuration;
    /// <summary>
    /// A configuration file (a web application's Web.config) opened for reading and changing its
    /// sections; nothing is written until Save.
    /// </summary>
    abstract class ConfigurationUtil
    {
        private readonly FileInfo _file;
        private readonly Configuration _config;

        /// <summary>
        /// Opens the file through System.Configuration, so its sections read as the application
        /// sees them. A file that does not exist is reported at once.
        /// </summary>
        protected ConfigurationUtil(FileInfo file)
        {
            if (!file.Exists)
            {
                throw new FileNotFoundException("The configuration file does not exist.", file.FullName);
            }

            _file = file;
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = file.FullName;
            _config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// The full path of the configuration file.
        /// </summary>
        public string FilePath
        {
            get { return _file.FullName; }
        }

        protected Configuration Config
        {
            get { return _config; }
        }

        /// <summary>
        /// The system.web/authentication section.
        /// </summary>
        protected AuthenticationSection Authentication
        {
            get { return (AuthenticationSection)_config.GetSection("system.web/authentication"); }
        }

        /// <summary>
        /// The system.web/identity section: whether and as whom the application impersonates.
        /// </summary>
        protected IdentitySection Identity
        {
            get { return (IdentitySection)_config.GetSection("system.web/identity"); }
        }

        /// <summary>
        /// Writes the changed sections back to the file.
        /// </summary>
        public void Save()
        {
            _config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
