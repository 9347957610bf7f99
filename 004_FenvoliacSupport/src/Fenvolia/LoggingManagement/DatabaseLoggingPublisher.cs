using System;
using System.Collections.Specialized;
using System.Resources;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Logging publisher that writes log messages to the database.
	/// </summary>
	public sealed class DatabaseLoggingPublisher : ILoggingPublisher
	{
		private static ResourceManager resourceManager 
			= new ResourceManager(string.Concat(typeof(LoggingManager).Namespace, ".LoggingManagerText"), 
				System.Reflection.Assembly.GetAssembly(typeof(LoggingManager)));

        private const string TEXT_SEPARATOR = "*********************************************";
        private const string APPLICATION_NAME = "applicationName";

		public DatabaseLoggingPublisher()
		{
		}

		/// <summary>
		/// Publishes a log message to the database.
		/// </summary>
		public void Publish(string message, NameValueCollection additionalInfo,
			NameValueCollection configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
            EventLogEntry logEntry = new EventLogEntry();

            // Add additional information if provided.
            StringBuilder sbMessage = new StringBuilder(message);


            try
            {
                if (additionalInfo != null)
                {
                    // The block is added only when additionalInfo is non-null. An empty collection
                    // still writes the header and separators, and each key gets its own "key:
                    // value" line.
                    sbMessage.AppendFormat("{0}Additional Information {0}{1}", Environment.NewLine, TEXT_SEPARATOR);
                    foreach (string key in additionalInfo)
                    {
                        sbMessage.AppendFormat("{0}{1}: {2}", Environment.NewLine, key, additionalInfo.Get(key));
                    }
                    sbMessage.AppendFormat("{0}{0}{1}{0}", Environment.NewLine, TEXT_SEPARATOR);
                }

                //create the entry
                logEntry.Date = DateTime.Now;
                logEntry.Type = logEntryLevel.ToString();
                // configSettings must contain applicationName. A missing key yields null, so
                // ToString throws and the catch wraps it.
                logEntry.Source = configSettings[APPLICATION_NAME].ToString();
                logEntry.EventID = eventIdentifier;
                logEntry.Entry = sbMessage.ToString();

                //save it
                EventLogEntryService.Save(logEntry);
            }
            catch (Exception ex)
            {
                // Every failure, including the database save, reaches the caller as
                // FenvoliaException with the original as the inner exception.
                throw new FenvoliaException("DatabaseLoggingPublisher failed to log message.", ex);
            }
		}
    }
}
