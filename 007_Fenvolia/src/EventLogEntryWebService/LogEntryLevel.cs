namespace Fenvolia.EventLogEntryWebService {
    using System;
    
    
    /// <remarks>The level of an e-mail log entry, as the web service's schema names it.</remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservices.fenvolia.com")]
    public enum LogEntryLevel {
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Warning,
        
        /// <remarks/>
        Informational,
        
        /// <remarks/>
        Debug,
    }
    
    /// <remarks/>
    public delegate void PublishDatabaseLogEntryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void PublishEmailLogEntryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
