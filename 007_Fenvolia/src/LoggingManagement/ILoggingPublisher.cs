using System;
using System.Collections.Specialized;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// A destination for log messages, such as the database, e-mail or Twitter.
	/// </summary>
	public interface ILoggingPublisher
	{
		/// <summary>
		/// Publishes the message with its additional information, using the publisher's own
		/// configuration settings.
		/// </summary>
		void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings,
		             LogEntryLevel logEntryLevel, int eventIdentifier);
	}
}
