/*
 * Exposes one shared, thread-synchronized Settings object through Default. Its one
 * application-scoped property reads the event log entry service address by its key. When the
 * configuration file has no value for that key, the property yields the value in its
 * DefaultSettingValue attribute.
 */
namespace Fenvolia.Properties {
    
    
    /// <remarks>The library's settings, read from the application's configuration file.</remarks>
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::System.Configuration.LocalFileSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that callers on several threads share it under a
        /// lock. The static initializer builds it once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <remarks>The address of the event log entry web service.</remarks>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/cSupport/WebServices/EventLogEntryService.asmx")]
        public string RaldaRia_EventLogEntryWebService_EventLogEntryService {
            get {
                return ((string)(this["RaldaRia_EventLogEntryWebService_EventLogEntryService"]));
            }
        }
    }
}
