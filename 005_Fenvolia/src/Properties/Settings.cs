namespace Fenvolia.cSupport.Web.Properties {
    
    
    /// <remarks>The web application's settings, read from the applicationSettings section of web.config.</remarks>
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::System.Configuration.LocalFileSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <remarks>True signs every visitor in as rep 2 without the login page.</remarks>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Auto_Login {
            get {
                return ((bool)(this["Auto_Login"]));
            }
        }
        
        /// <remarks>The base address under which the API service host is opened.</remarks>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/cSupport/WebServices/ApiService.svc")]
        public string Api_Service_Base_Address {
            get {
                return ((string)(this["Api_Service_Base_Address"]));
            }
        }
        
        /// <remarks>Above this many visible columns a view is not shown with more than 100 rows a page.</remarks>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int Max_View_Columns_Before_Page_Size_Restriction {
            get {
                return ((int)(this["Max_View_Columns_Before_Page_Size_Restriction"]));
            }
        }
        
        /// <remarks>The most rows a view shows as tree nodes.</remarks>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int View_Tree_Node_Limit {
            get {
                return ((int)(this["View_Tree_Node_Limit"]));
            }
        }
    }
}
