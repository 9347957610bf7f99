/*
 * Web service entry points that take log entries from remote callers and pass them on. One saves
 * an event log entry through the domain service; the other turns lists of name/value pairs into
 * NameValueCollections and sends an email through EmailPublisher. NameValue is the serializable
 * pair type used for those lists.
 */
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;

using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Web.UI.WebServices
{
	/// <summary>
	/// Holds a name and value pair.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class NameValue
	{
		/// <summary>
		/// These are public fields rather than properties, and XML serialization exposes them as
		/// name and value elements.
		/// </summary>
		public string name;
		public string value;

		public NameValue()
		{
		}
	}

	/// <summary>
	/// Exchanges log entries between endpoints.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	public class EventLogEntryService : System.Web.Services.WebService
	{
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public EventLogEntryService()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}
		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion


		
		#region Methods

		#region PublishDatabaseLogEntry()
		[WebMethod]
		public void PublishDatabaseLogEntry(Fenvolia.cSupport.WebServices.Entities.EventLogEntry eventLogEntry)
		{
			// Converts the web-service entity to the domain EventLogEntry with an explicit cast
			// before saving.
			Fenvolia.cSupport.Services.EventLogEntryService.Save((Fenvolia.cSupport.Entities.EventLogEntry)eventLogEntry);
		}
		#endregion

		#region PublishEmailLogEntry()
		[WebMethod]
		public void PublishEmailLogEntry(string message, List<NameValue> additionalInfo, List<NameValue> configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			NameValueCollection formatedAdditionalInfo = new NameValueCollection();

			// NameValueCollection keeps repeated names under one key, so two pairs named "a" come
			// back from the collection as one comma-joined value.
			foreach (NameValue s in additionalInfo)
			{
				formatedAdditionalInfo.Add(s.name, s.value);
			}

			NameValueCollection formatedConfigSettings = new NameValueCollection();
			foreach(NameValue s in configSettings)
			{
				formatedConfigSettings.Add(s.name, s.value);
			}

			EmailPublisher ep = new EmailPublisher();
			ep.Publish(message, formatedAdditionalInfo, formatedConfigSettings, logEntryLevel, eventIdentifier);
		}
		#endregion
		#endregion
	}
}
