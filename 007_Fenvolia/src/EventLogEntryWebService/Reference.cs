namespace Fenvolia.EventLogEntryWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservices.fenvolia.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventLogEntry))]
    public abstract class EventLogEntryBase {
        
        private int identifierField;
        
        private System.DateTime dateField;
        
        private string typeField;
        
        private string sourceField;
        
        private int eventIDField;
        
        private string entryField;
        
        /// <remarks/>
        public int Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public int EventID {
            get {
                return this.eventIDField;
            }
            set {
                this.eventIDField = value;
            }
        }
        
        /// <remarks/>
        public string Entry {
            get {
                return this.entryField;
            }
            set {
                this.entryField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservices.fenvolia.com")]
    public class EventLogEntry : EventLogEntryBase {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EventLogEntryServiceSoap", Namespace="http://webservices.fenvolia.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventLogEntryBase))]
    public class EventLogEntryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PublishDatabaseLogEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback PublishEmailLogEntryOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;


		/// <remarks/>
		public EventLogEntryService() {
			this.Url = Fenvolia.Properties.Settings.Default.RaldaRia_EventLogEntryWebService_EventLogEntryService;
			if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
				this.UseDefaultCredentials = true;
				this.useDefaultCredentialsSetExplicitly = false;
			}
			else {
				this.useDefaultCredentialsSetExplicitly = true;
			}
		}
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event PublishDatabaseLogEntryCompletedEventHandler PublishDatabaseLogEntryCompleted;
        
        /// <remarks/>
        public event PublishEmailLogEntryCompletedEventHandler PublishEmailLogEntryCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.fenvolia.com/PublishDatabaseLogEntry", RequestNamespace="http://webservices.fenvolia.com", ResponseNamespace="http://webservices.fenvolia.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PublishDatabaseLogEntry(EventLogEntry eventLogEntry) {
            this.Invoke("PublishDatabaseLogEntry", new object[] {
                        eventLogEntry});
        }
        
        /// <remarks/>
        public void PublishDatabaseLogEntryAsync(EventLogEntry eventLogEntry) {
            this.PublishDatabaseLogEntryAsync(eventLogEntry, null);
        }
        
        /// <remarks/>
        public void PublishDatabaseLogEntryAsync(EventLogEntry eventLogEntry, object userState) {
            if ((this.PublishDatabaseLogEntryOperationCompleted == null)) {
                this.PublishDatabaseLogEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPublishDatabaseLogEntryOperationCompleted);
            }
            this.InvokeAsync("PublishDatabaseLogEntry", new object[] {
                        eventLogEntry}, this.PublishDatabaseLogEntryOperationCompleted, userState);
        }
        
        private void OnPublishDatabaseLogEntryOperationCompleted(object arg) {
            if ((this.PublishDatabaseLogEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PublishDatabaseLogEntryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.fenvolia.com/PublishEmailLogEntry", RequestNamespace="http://webservices.fenvolia.com", ResponseNamespace="http://webservices.fenvolia.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PublishEmailLogEntry(string message, NameValue[] additionalInfo, NameValue[] configSettings, LogEntryLevel logEntryLevel, int eventIdentifier) {
            this.Invoke("PublishEmailLogEntry", new object[] {
                        message,
                        additionalInfo,
                        configSettings,
                        logEntryLevel,
                        eventIdentifier});
        }
        
        /// <remarks/>
        public void PublishEmailLogEntryAsync(string message, NameValue[] additionalInfo, NameValue[] configSettings, LogEntryLevel logEntryLevel, int eventIdentifier) {
            this.PublishEmailLogEntryAsync(message, additionalInfo, configSettings, logEntryLevel, eventIdentifier, null);
        }
        
        /// <remarks/>
        public void PublishEmailLogEntryAsync(string message, NameValue[] additionalInfo, NameValue[] configSettings, LogEntryLevel logEntryLevel, int eventIdentifier, object userState) {
            if ((this.PublishEmailLogEntryOperationCompleted == null)) {
                this.PublishEmailLogEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPublishEmailLogEntryOperationCompleted);
            }
            this.InvokeAsync("PublishEmailLogEntry", new object[] {
                        message,
                        additionalInfo,
                        configSettings,
                        logEntryLevel,
                        eventIdentifier}, this.PublishEmailLogEntryOperationCompleted, userState);
        }
        
        private void OnPublishEmailLogEntryOperationCompleted(object arg) {
            if ((this.PublishEmailLogEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PublishEmailLogEntryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservices.fenvolia.com")]
    public class NameValue {
        
        private string nameField;
        
        private string valueField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
