// Stand-in for the Twitterizer library, written for this build on Linux: Twitter's service can't
// be reached here. Credentials are taken as given, and each direct message is appended to the
// file named by the TWITTERIZER_OUTBOX environment variable (default: twitter-outbox.txt in the
// temporary folder), one line per message, so that what would have been sent can be read back.
// The friends timeline is read from the file named by TWITTERIZER_TIMELINE (default:
// twitter-timeline.txt in the temporary folder), one status a line: the UTC creation time in
// ISO 8601, the user's screen name and the text, separated by tabs; no file is an empty timeline.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Twitterizer.Framework
{
	public class Twitter
	{
		private readonly TwitterStatusMethods status;

		/// <summary>Throws when the user name or the password is missing.</summary>
		public Twitter(string userName, string password)
		{
			if (!VerifyCredentials(userName, password)) throw new ArgumentException("Twitter credentials are required.");
			this.status = new TwitterStatusMethods();
		}

		public TwitterStatusMethods Status
		{
			get { return this.status; }
		}

		/// <summary>True when both a user name and a password are given.</summary>
		public static bool VerifyCredentials(string userName, string password)
		{
			return !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password);
		}

		internal static string OutboxPath
		{
			get { return Environment.GetEnvironmentVariable("TWITTERIZER_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "twitter-outbox.txt"); }
		}

		internal static string TimelinePath
		{
			get { return Environment.GetEnvironmentVariable("TWITTERIZER_TIMELINE") ?? Path.Combine(Path.GetTempPath(), "twitter-timeline.txt"); }
		}
	}

	public class TwitterStatus
	{
		public DateTime Created { get; set; }
		public string ScreenName { get; set; }
		public string Text { get; set; }
	}

	public class TwitterStatusCollection : List<TwitterStatus>
	{
	}

	public class TwitterStatusMethods
	{
		/// <summary>The statuses of the timeline file in file order; a malformed line throws FormatException.</summary>
		public TwitterStatusCollection FriendsTimeline()
		{
			TwitterStatusCollection statuses = new TwitterStatusCollection();
			if (!File.Exists(Twitter.TimelinePath)) return statuses;
			foreach (string line in File.ReadAllLines(Twitter.TimelinePath))
			{
				if (line.Length == 0) continue;
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) throw new FormatException("A timeline line needs a time, a screen name and a text.");
				statuses.Add(new TwitterStatus { Created = DateTime.Parse(parts[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal), ScreenName = parts[1], Text = parts[2] });
			}
			return statuses;
		}
	}

	public class TwitterDirectMessageMethods
	{
		private readonly string userName;

		public TwitterDirectMessageMethods(string userName, string password)
		{
			if (!Twitter.VerifyCredentials(userName, password)) throw new ArgumentException("Twitter credentials are required.");
			this.userName = userName;
		}

		/// <summary>Sends a direct message of at most 140 characters to the user.</summary>
		public void New(string userName, string text)
		{
			if (string.IsNullOrEmpty(userName)) throw new ArgumentException("A recipient is required.", "userName");
			if (string.IsNullOrEmpty(text) || text.Length > 140) throw new ArgumentException("A message of 1 to 140 characters is required.", "text");
			File.AppendAllText(Twitter.OutboxPath, string.Format("{0}\t{1}\t{2}{3}", this.userName, userName, text.Replace('\n', ' '), Environment.NewLine));
		}
	}
}
