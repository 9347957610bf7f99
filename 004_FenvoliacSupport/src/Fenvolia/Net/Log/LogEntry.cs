using System;
using System.Net;
using System.Security.Principal;

namespace Fenvolia.Net.Log
{
	/// <summary>
	/// One entry of a protocol session log: what was read, written or noted, when, and on which connection.
	/// </summary>
	public class LogEntry
	{
		#region Fields

		private readonly LogEntryType entryType;
		private readonly string id;
		private readonly DateTime time;
		private readonly IIdentity userIdentity;
		private readonly long size;
		private readonly string text;
		private readonly Exception exception;
		private readonly IPEndPoint localEndPoint;
		private readonly IPEndPoint remoteEndPoint;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an entry, stamped with the current time.
		/// </summary>
		/// <param name="entryType">Kind of the entry.</param>
		/// <param name="id">ID of the session that wrote the entry.</param>
		/// <param name="userIdentity">The authenticated user of the session, or null before login.</param>
		/// <param name="size">Number of bytes read or written; 0 for notes.</param>
		/// <param name="text">Text of the entry; never null.</param>
		/// <param name="exception">The error of an <see cref="LogEntryType.Exception"/> entry, else null.</param>
		/// <param name="localEndPoint">Local end of the connection, or null when not connected.</param>
		/// <param name="remoteEndPoint">Remote end of the connection, or null when not connected.</param>
		internal LogEntry(LogEntryType entryType, string id, IIdentity userIdentity, long size, string text,
			Exception exception, IPEndPoint localEndPoint, IPEndPoint remoteEndPoint)
		{
			this.entryType = entryType;
			this.id = id;
			this.time = DateTime.Now;
			this.userIdentity = userIdentity;
			this.size = size;
			this.text = text ?? string.Empty;
			this.exception = exception;
			this.localEndPoint = localEndPoint;
			this.remoteEndPoint = remoteEndPoint;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the kind of the entry.
		/// </summary>
		public LogEntryType EntryType
		{
			get { return this.entryType; }
		}

		/// <summary>
		/// Gets the ID of the session that wrote the entry.
		/// </summary>
		public string ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets the local time at which the entry was written.
		/// </summary>
		public DateTime Time
		{
			get { return this.time; }
		}

		/// <summary>
		/// Gets the authenticated user of the session, or null before login.
		/// </summary>
		public IIdentity UserIdentity
		{
			get { return this.userIdentity; }
		}

		/// <summary>
		/// Gets the number of bytes read or written.
		/// </summary>
		public long Size
		{
			get { return this.size; }
		}

		/// <summary>
		/// Gets the text of the entry, with any password masked.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		/// <summary>
		/// Gets the error of an exception entry, else null.
		/// </summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// Gets the local end of the connection, or null when not connected.
		/// </summary>
		public IPEndPoint LocalEndPoint
		{
			get { return this.localEndPoint; }
		}

		/// <summary>
		/// Gets the remote end of the connection, or null when not connected.
		/// </summary>
		public IPEndPoint RemoteEndPoint
		{
			get { return this.remoteEndPoint; }
		}

		#endregion
	}
}
