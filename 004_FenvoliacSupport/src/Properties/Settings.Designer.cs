#pragma warning disable 1591

namespace Fenvolia.cSupport.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ReportServer/ReportService2005.asmx")]
        public string Fenvolia_cSupport_ReportingService_ReportingService2005 {
            get {
                return ((string)(this["Fenvolia_cSupport_ReportingService_ReportingService2005"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_CustomerTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_CustomerTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_IncidentTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_IncidentTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_ArchivedIncidentTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_ArchivedIncidentTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_ProblemTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_ProblemTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_ChangeTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_ChangeTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_PurchaseTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_PurchaseTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_AssetTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_AssetTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_CompanyTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_CompanyTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_KnowledgeEntryTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_KnowledgeEntryTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_ProductTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_ProductTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_HeadlineTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_HeadlineTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_FaqTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_FaqTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Fenvolia_cSupport_GlobalSearch_ServiceContractTimeout {
            get {
                return ((int)(this["Fenvolia_cSupport_GlobalSearch_ServiceContractTimeout"]));
            }
        }
    }
}

#pragma warning restore 1591
