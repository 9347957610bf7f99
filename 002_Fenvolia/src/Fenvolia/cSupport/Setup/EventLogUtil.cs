/*
 * Static helpers for registering and removing Windows event log sources and logs, plus the log and
 * source names shared across the product. Each method checks existence before acting, so creating
 * an existing source, or deleting a missing source or log, does nothing instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.ServiceProcess;

namespace Fenvolia.cSupport.Setup
{
	public class EventLogUtil
	{
		public const string APPLICATION_LOG_NAME = "Application";
		public const string CSUPPORT_LOG_NAME = "cSupport";
		public const string CSURVEY_LOG_NAME = "cSurvey";
		public const string LOGGINGMANAGER_INTERNAL_EXCEPTIONS_LOG_SOURCE = "FENVOLIA Logging Manager Internal Exception";
		public const string LOGGINGMANAGER_PUBLISHED_MESSAGE_LOG_SOURCE = "FENVOLIA Logging Manager Published Message";
		public const string DESKTOP_CLIENT_LOG_SOURCE = "cSupport Desktop";
		public const string MOBILE_DESKTOP_CLIENT_LOG_SOURCE = "cSupport Mobile Desktop";
		public const string EUD_CLIENT_LOG_SOURCE = "cSupport EUD";
		public const string CSURVEY_CLIENT_LOG_SOURCE = "cSurvey Client";
		public const string CSUPPORT_SERVICE_LOG_SOURCE = "cSupport Agent Service";
		public const string CSURVEY_SERVICE_LOG_SOURCE = "cSurvey Service";
		public const long DEFAULT_EVENT_LOG_MAXIMUM_SIZE = 1024;
		public const OverflowAction DEFAULT_EVENT_LOG_OVERFLOWACTION = OverflowAction.OverwriteAsNeeded;

		/// <summary>
		/// The class holds only constants and static methods, and the private constructor keeps it
		/// from being instantiated.
		/// </summary>
		private EventLogUtil()
		{

		}

		public static void CreateEventSource(string eventSource, string logName)
		{
			CreateEventSource(eventSource, logName, null);
		}

		/// <summary>
		/// The source is registered against logName only when it does not exist yet, so an existing
		/// source stays with the log it already belongs to. When a non-empty entry is given, the
		/// method waits three seconds and then writes it as an Information event, even if the
		/// source already existed.
		/// </summary>
		public static void CreateEventSource(string eventSource, string logName, string entry)
		{
			if (!EventLog.SourceExists(eventSource))
			{
				EventLog.CreateEventSource(eventSource, logName);
			}

			if (entry != null && entry != string.Empty)
			{
				Thread.Sleep(3000);
				EventLog.WriteEntry(eventSource, entry, EventLogEntryType.Information);
			}
		}

		public static void DeleteEventSource(string eventSource)
		{
			if (EventLog.SourceExists(eventSource))
			{
				EventLog.DeleteEventSource(eventSource);
			}
		}

		public static void DeleteEventLog(string logName)
		{
			if (EventLog.Exists(logName))
			{
				EventLog.Delete(logName);
			}
		}
	}
}
