/*
 * Checks that ExceptionManager and LoggingManager send entries to the publisher named in the test
 * configuration, and that the configured level filters entries out. RecordingPublisher keeps every
 * call in a static list shared by all tests. Tests may run in parallel, so every read and write of
 * that list is locked.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Xunit;

namespace Fenvolia.Tests
{
	/// <summary>The publisher the test configuration names; it keeps what it is given.</summary>
	public sealed class RecordingPublisher : ILoggingPublisher
	{
		public static readonly List<string[]> Published = new List<string[]>();

		public void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
		{
			lock (Published)
			{
				// Each record holds the message, two configuration values, the level and the event
				// id, which the assertions read by position.
				Published.Add(new string[] { message, configSettings["applicationName"], configSettings["target"], logEntryLevel.ToString(), eventIdentifier.ToString() });
			}
		}
	}

	public class LoggingTests
	{
		[Fact]
		public void PublishedExceptionReachesConfiguredPublisherWithItsDetails()
		{
			LoggingManager.ConfigurationProvider = new DefaultConfigurationProvider("cSupportTests");
			FenvoliaException inner = new FenvoliaException("disk full", ExceptionCodes.DatabaseError);
			inner.AdditionalInformation.Add("Server", "db01");

			// The whole exception chain is written into one message: the outer exception's type,
			// the inner message and the inner exception's additional information.
			ExceptionManager.Publish(new InvalidOperationException("save failed", inner), 42);

			string[] entry;
			lock (RecordingPublisher.Published)
			{
				entry = RecordingPublisher.Published.Find(e => e[0].Contains("save failed"));
			}
			Assert.NotNull(entry);
			Assert.Contains("System.InvalidOperationException Occurred.", entry[0]);
			Assert.Contains("disk full", entry[0]);
			Assert.Contains("Server: db01", entry[0]);
			// The application name comes from the provider set above; "tests" and the event id 42
			// are passed through unchanged, and a published exception is logged at Error.
			Assert.Equal(new[] { "cSupportTests", "tests", "Error", "42" }, new[] { entry[1], entry[2], entry[3], entry[4] });
		}

		[Fact]
		public void MessagesLessSevereThanTheConfiguredLevelAreNotPublished()
		{
			LoggingManager.ConfigurationProvider = new DefaultConfigurationProvider("cSupportTests");
			// A Guid makes the text unique, so entries left in the shared list by other tests
			// cannot match it.
			string text = "debug detail " + Guid.NewGuid();

			LoggingManager.Publish(text, LogEntryLevel.Debug);
			LoggingManager.Publish(text + " warn", LogEntryLevel.Warning);

			lock (RecordingPublisher.Published)
			{
				// Debug ranks below the configured level and is dropped, while Warning passes.
				Assert.Null(RecordingPublisher.Published.Find(e => e[0] == text));
				Assert.NotNull(RecordingPublisher.Published.Find(e => e[0] == text + " warn"));
			}
		}
	}
}
