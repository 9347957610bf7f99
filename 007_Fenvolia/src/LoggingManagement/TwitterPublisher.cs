using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Twitterizer.Framework;

namespace Fenvolia.LoggingManagement
{

	/// <summary>
	/// Publishes log messages as Twitter direct messages.
	/// </summary>
	public sealed class TwitterPublisher : ILoggingPublisher
	{
		#region Constructors

		public TwitterPublisher()
		{
		}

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
			// Any failure, including a missing config setting, is rethrown wrapped in one
			// exception with this publisher's message.
			try
			{
				string userName = null;
				string password = null;
				string[] targetNames = null;

				if (configSettings != null)
				{
					if (configSettings["userName"] != null && configSettings["userName"].Length > 0)
					{
						userName = configSettings["userName"];
					}
					else
					{
						throw new Exception("A value for userName must be provided.");
					}

					if (configSettings["password"] != null && configSettings["password"].Length > 0)
					{
						password = configSettings["password"];
					}
					else
					{
						throw new Exception("A value for password must be provided.");
					}

					if (configSettings["targetUserNames"] != null && configSettings["targetUserNames"].Length > 0)
					{
						// Targets are separated by semicolons and empty entries are dropped, so
						// "a;;b;" yields two targets.
						targetNames = configSettings["targetUserNames"].Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
					}
					else
					{
						throw new Exception("A value for targetUserNames must be provided.");
					}
				}

				// Flatten the message text
				message = message.Replace(Environment.NewLine, " ");
				// Strips the asterisk separator runs before the 140-character limit is applied.
				message = message.Replace("*********************************************", string.Empty);

				string leString = string.Empty;
				// A level without a case here, such as Debug, gets no prefix.
				switch (logEntryLevel)
				{
					case LogEntryLevel.Error:
						leString = "Error ";
						break;
					case LogEntryLevel.Informational:
						leString = "Info ";
						break;
					case LogEntryLevel.Warning:
						leString = "Warning ";
						break;
				}

				// Build the Twitter message
				StringBuilder twitterMessage = new StringBuilder();
				// For example, Error, ID 42 and "Disk full" give "Error ID:42 Disk full".
				twitterMessage.AppendFormat("{0}ID:{1} {2}", leString,
				                            eventIdentifier, message);
				if (additionalInfo != null)
				{
					twitterMessage.Append(" -");
					foreach (string key in additionalInfo)
					{
						// Each pair is padded on both sides, so neighbouring pairs are separated
						// by two spaces.
						twitterMessage.AppendFormat(" {0}:{1} ", key, additionalInfo.Get(key));
					}
				}

				// Truncation happens after everything is appended, so the trailing additional info
				// is cut first.
				if (twitterMessage.Length > 140)
				{
					twitterMessage.Length = 140;
				}

				// Send the twitter message for each target
				if (Twitter.VerifyCredentials(userName, password))
				{
					TwitterDirectMessageMethods directMessage =
						new TwitterDirectMessageMethods(userName, password);
					List<string> failedTargets = new List<string>();
					Exception firstException = null;

					// Sending continues after a failure so one bad target does not stop the rest.
					foreach (string target in targetNames)
					{
						try
						{
							directMessage.New(target, twitterMessage.ToString());
						}
						catch (Exception e)
						{
							// This is overwritten on each failure, so the inner exception comes
							// from the last failed target.
							firstException = e;
							failedTargets.Add(target);
						}
					}
					// If we have failures, throw exception
					if (failedTargets.Count > 0)
					{
						throw new Exception("TwitterPublisher failed to send message to " +
						                    string.Join(", ", failedTargets.ToArray()), firstException);
					}
				}
				else
				{
					throw new Exception("Twitter authentication failed.");
				}
			}
			catch (Exception ex)
			{
				throw new Exception("TwitterPublisher failed to publish message.", ex);
			}
		}

		#endregion
	}

}
