// Stand-in for the Twitterizer library, written for this build on Linux: Twitter's service can't
// be reached here. Credentials are taken as given, and each direct message is appended to the
// file named by the TWITTERIZER_OUTBOX environment variable (default: twitter-outbox.txt in the
// temporary folder), one line per message, so that what would have been sent can be read back.
using System;
using System.IO;

namespace Twitterizer.Framework
{
	public static class Twitter
	{
		/// <summary>True when both a user name and a password are given.</summary>
		public static bool VerifyCredentials(string userName, string password)
		{
			return !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password);
		}

		internal static string OutboxPath
		{
			get { return Environment.GetEnvironmentVariable("TWITTERIZER_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "twitter-outbox.txt"); }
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
