using System;
using System.Collections.Specialized;
using System.Resources;
using Fenvolia.EventLogEntryWebService;
using Fenvolia.Exceptions;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Summary description for WebServiceEmailPublisher.
	/// </summary>
	public sealed class WebServiceEmailPublisher : ILoggingPublisher
	{
		private const string TEXT_SEPARATOR = "*********************************************";
		/// <summary>
		/// Text is read from the LoggingManagerText resources embedded in the assembly that holds
		/// LoggingManager.
		/// </summary>
		private static ResourceManager resourceManager = new ResourceManager(typeof (LoggingManager).Namespace +
		                                                                     ".LoggingManagerText",
		                                                                     System.Reflection.Assembly.
		                                                                     	GetAssembly(typeof (LoggingManager)));

		#region Constructors

		public WebServiceEmailPublisher()
		{ }

		#endregion

		#region Methods

		/// <summary>
		/// Publish the message to the given publishers.
		/// </summary>
		/// <param name="message">The message to publish.</param>
		/// <param name="additionalInfo">Additional name-value pair information 
		/// that should be published with the message.</param>
		/// <param name="configSettings">Name-value pair config settings that contain
		/// information that the publisher needs to publish the message.</param>
		/// <param name="logEntryLevel">The level of the log entry : 
		/// Error, Warning, Informational.</param>
		/// <param name="eventIdentifier">The unique ID for the event.</param>
		public void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings,
		                    LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			// Any failure, including one from the service call, is rethrown as a FenvoliaException.
			try
			{
				// Informational is the default, and any level not listed below keeps it.
				EventLogEntryWebService.LogEntryLevel logLevel = EventLogEntryWebService.LogEntryLevel.Informational;

				switch (logEntryLevel)
				{
					case LogEntryLevel.Informational:
						logLevel = EventLogEntryWebService.LogEntryLevel.Informational;
						break;
					case LogEntryLevel.Warning:
						logLevel = EventLogEntryWebService.LogEntryLevel.Warning;
						break;
					case LogEntryLevel.Error:
						logLevel = EventLogEntryWebService.LogEntryLevel.Error;
						break;
					case LogEntryLevel.Debug:
						logLevel = EventLogEntryWebService.LogEntryLevel.Debug;
						break;
				}

				// Massage the additional info from a name-value collection into an array of name-value pairs
				// suitable for sending to the WebService (as our web service does not support passing a NameValueCollection)
				EventLogEntryWebService.NameValue[] additionalInfoParms = new EventLogEntryWebService.NameValue[additionalInfo.Count];
				// Pairs keep the collection's index order, and Get(i) returns all values of a
				// repeated key joined by commas. additionalInfo must be non-null; an empty
				// collection sends an empty array.
				for (int i = 0; i < additionalInfo.Count; i++)
				{
					EventLogEntryWebService.NameValue parm = new EventLogEntryWebService.NameValue();
					parm.name = additionalInfo.GetKey(i);
					parm.value = additionalInfo.Get(i);
					additionalInfoParms[i] = parm;
				}
				// Massage the config settings from a name-value collection into an array of name-value pairs
				// suitable for sending to the WebService (as our web service does not support passing a NameValueCollection)
				EventLogEntryWebService.NameValue[] configSettingParms = new EventLogEntryWebService.NameValue[configSettings.Count];
				// Every config setting is forwarded as is, so the service sees the same keys this
				// publisher received.
				for (int i = 0; i < configSettings.Count; i++)
				{
					EventLogEntryWebService.NameValue parm = new EventLogEntryWebService.NameValue();
					parm.name = configSettings.GetKey(i);
					parm.value = configSettings.Get(i);
					configSettingParms[i] = parm;
				}

				// A new service proxy is created for each published message.
				Fenvolia.EventLogEntryWebService.EventLogEntryService eventLogEntryWebService =
					new Fenvolia.EventLogEntryWebService.EventLogEntryService();
				eventLogEntryWebService.PublishEmailLogEntry(message, additionalInfoParms,
				                                             configSettingParms, logLevel, eventIdentifier);
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("WebServiceEmailPublisher failed to send message.", ex);
			}
		}

		/// <summary>
		/// This only checks that each address is present and contains "@", so "a@" passes. The from
		/// address is checked first, and the first invalid one throws.
		/// </summary>
		private void VerifyEmailAddresses(NameValueCollection configSettings)
		{
			if ((configSettings["emailFromAddress"] == null) || (configSettings["emailFromAddress"].Length == 0)
			    || (configSettings["emailFromAddress"].IndexOf("@") < 0))
			{
				throw (new FenvoliaException("The 'emailFromAddress' specified in config is not valid."));
			}
			if ((configSettings["emailToAddress"] == null) || (configSettings["emailToAddress"].Length == 0)
			    || (configSettings["emailToAddress"].IndexOf("@") < 0))
			{
				throw (new FenvoliaException("The 'emailToAddress' specified in config is not valid."));
			}
		}

		#endregion
	}
}
