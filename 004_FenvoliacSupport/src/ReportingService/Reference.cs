//------------------------------------------------------------------------------
// The web reference to SQL Server Reporting Services 2005 (ReportService2005.asmx), in the form
// wsdl.exe gives it, reduced to the calls the product makes: ListChildren, to list the report
// folders and reports, GetReportParameters, to build the report viewer's parameter prompts, and
// GetPermissions, with which the setup checks the rights on the root folder.
// Every call returns the server's ServerInfoHeader, from which the report server edition is read.
//------------------------------------------------------------------------------

#pragma warning disable 1591

namespace Fenvolia.cSupport.ReportingService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReportingService2005Soap", Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class ReportingService2005 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Backs ServerInfoHeaderValue and is null until the first call returns. Each call replaces
        /// it, so read it right after the call whose server you want to know about.
        /// </summary>
        private ServerInfoHeader serverInfoHeaderValueField;
        
        /// <summary>
        /// The address comes from the application settings (GlobalConfig writes it from the
        /// configured report server), as for any web reference with a dynamic URL.
        /// </summary>
        public ReportingService2005() {
            // The setting is read once here, so a changed setting reaches only proxies created
            // after the change. Setting Url on an instance redirects that instance's later calls.
            this.Url = global::Fenvolia.cSupport.Properties.Settings.Default.Fenvolia_cSupport_ReportingService_ReportingService2005;
        }
        
        /// <summary>
        /// Filled from the response of each call; it carries the server's edition and version.
        /// </summary>
        public ServerInfoHeader ServerInfoHeaderValue {
            get {
                return this.serverInfoHeaderValueField;
            }
            set {
                this.serverInfoHeaderValueField = value;
            }
        }
        
        /// <summary>
        /// The string must match the ServerInfoHeaderValue property name. The Out direction makes
        /// the framework copy the response header into that property after the call.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/ListChildren", RequestNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", ResponseNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("CatalogItems")]
        public CatalogItem[] ListChildren(string Item, bool Recursive) {
            // The object array is sent in the method's parameter order, so it must list Item first
            // and then Recursive. A server-side fault comes back as a SoapException thrown from
            // Invoke.
            object[] results = this.Invoke("ListChildren", new object[] {
                        Item,
                        Recursive});
            // results[0] holds the unwrapped return value, read from the CatalogItems element.
            return ((CatalogItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/GetReportParameters", RequestNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", ResponseNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Parameters")]
        public ReportParameter[] GetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials) {
            // The array order must match the signature: Report, HistoryID, ForRendering, Values,
            // Credentials. A reordered or missing entry sends the values under the wrong element
            // names.
            object[] results = this.Invoke("GetReportParameters", new object[] {
                        Report,
                        HistoryID,
                        ForRendering,
                        Values,
                        Credentials});
            // The parameters are read from the Parameters element of the wrapped response.
            return ((ReportParameter[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ServerInfoHeaderValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.Out)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/GetPermissions", RequestNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", ResponseNamespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("Permissions")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("Operation")]
        public string[] GetPermissions(string Item) {
            // This call sends a single-element array holding only the item path.
            object[] results = this.Invoke("GetPermissions", new object[] {
                        Item});
            // Each string comes from one Operation element inside Permissions, so the array is a
            // flat list of operation names for Item.
            return ((string[])(results[0]));
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices", IsNullable=false)]
    public partial class ServerInfoHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// The version is kept as the string the server sends and is never parsed here.
        /// </summary>
        private string reportServerVersionNumberField;
        
        private string reportServerEditionField;
        
        public string ReportServerVersionNumber {
            get {
                return this.reportServerVersionNumberField;
            }
            set {
                this.reportServerVersionNumberField = value;
            }
        }
        
        /// <summary>
        /// "Express", "Standard", "Enterprise", ... as the server reports it.
        /// </summary>
        public string ReportServerEdition {
            get {
                return this.reportServerEditionField;
            }
            set {
                this.reportServerEditionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class CatalogItem {
        
        private string nameField;
        
        /// <summary>
        /// Path is the full catalog path, the form that ListChildren and GetReportParameters take
        /// as their item argument.
        /// </summary>
        private string pathField;
        
        /// <summary>
        /// An entry whose Type is Folder can be passed back to ListChildren by its Path to walk the
        /// tree one level at a time.
        /// </summary>
        private ItemTypeEnum typeField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        public ItemTypeEnum Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <summary>
    /// XmlSerializer matches these members by name. A type name from the server that is missing
    /// here makes deserialization of the whole response throw.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public enum ItemTypeEnum {
        
        /// <summary>
        /// Unknown is the first member and so the zero value: a CatalogItem whose Type was never
        /// set reads as Unknown.
        /// </summary>
        Unknown,
        
        Folder,
        
        Report,
        
        Resource,
        
        LinkedReport,
        
        DataSource,
        
        Model,
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class ParameterValue {
        
        /// <summary>
        /// Name has to equal the ReportParameter.Name it supplies a value for.
        /// </summary>
        private string nameField;
        
        /// <summary>
        /// Value is always a string, whatever the parameter's ParameterTypeEnum. The caller formats
        /// numbers, dates and booleans before sending.
        /// </summary>
        private string valueField;
        
        /// <summary>
        /// Label is display text that travels with the value.
        /// </summary>
        private string labelField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class DataSourceCredentials {
        
        /// <summary>
        /// DataSourceName picks which of the report's data sources UserName and Password apply to.
        /// </summary>
        private string dataSourceNameField;
        
        private string userNameField;
        
        private string passwordField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class ReportParameter {
        
        private string nameField;
        
        private ParameterTypeEnum typeField;
        
        /// <summary>
        /// When Nullable is set, the parameter may be sent with no value at all.
        /// </summary>
        private bool nullableField;
        
        /// <summary>
        /// When MultiValue is set, a parameter can take several values, which are sent as several
        /// ParameterValue entries with the same Name, and DefaultValues may then hold more than one
        /// entry.
        /// </summary>
        private bool multiValueField;
        
        private string promptField;
        
        /// <summary>
        /// PromptUser decides whether the viewer asks for this parameter; Prompt is the caption
        /// text for that question.
        /// </summary>
        private bool promptUserField;
        
        /// <summary>
        /// Each entry pairs a shown Label with the Value to send back.
        /// </summary>
        private ValidValue[] validValuesField;
        
        /// <summary>
        /// Defaults are strings no matter what Type says, so they need converting per Type before
        /// use.
        /// </summary>
        private string[] defaultValuesField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public ParameterTypeEnum Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public bool Nullable {
            get {
                return this.nullableField;
            }
            set {
                this.nullableField = value;
            }
        }
        
        public bool MultiValue {
            get {
                return this.multiValueField;
            }
            set {
                this.multiValueField = value;
            }
        }
        
        public string Prompt {
            get {
                return this.promptField;
            }
            set {
                this.promptField = value;
            }
        }
        
        public bool PromptUser {
            get {
                return this.promptUserField;
            }
            set {
                this.promptUserField = value;
            }
        }
        
        /// <summary>
        /// Null when the parameter takes free input rather than a list of values.
        /// </summary>
        public ValidValue[] ValidValues {
            get {
                return this.validValuesField;
            }
            set {
                this.validValuesField = value;
            }
        }
        
        /// <summary>
        /// Each default is read from its own Value element inside DefaultValues.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Value")]
        public string[] DefaultValues {
            get {
                return this.defaultValuesField;
            }
            set {
                this.defaultValuesField = value;
            }
        }
    }
    
    /// <summary>
    /// Like ItemTypeEnum, this is matched by member name, so a type name the server sends that is
    /// not listed here fails deserialization.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public enum ParameterTypeEnum {
        
        Boolean,
        
        DateTime,
        
        Integer,
        
        Float,
        
        String,
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public partial class ValidValue {
        
        private string labelField;
        
        /// <summary>
        /// Value is what goes into ParameterValue.Value when the user picks this entry; Label is
        /// only for display.
        /// </summary>
        private string valueField;
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
