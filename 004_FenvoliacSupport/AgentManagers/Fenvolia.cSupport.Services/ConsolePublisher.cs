using System;
using System.Collections.Specialized;

using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.AgentManager
{
	/// <summary>
	/// Writes log messages to the standard error of an agent manager, so that a manager run in the
	/// foreground shows what it publishes. Listed in Logging.Publishers beside the database.
	/// </summary>
	public sealed class ConsolePublisher : ILoggingPublisher
	{
		public void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}", DateTime.Now, configSettings["applicationName"], logEntryLevel, message);
		}
	}
}
