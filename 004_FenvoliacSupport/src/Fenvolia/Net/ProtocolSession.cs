using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using Fenvolia.Net.Log;
using MailKit;

namespace Fenvolia.Net
{
	/// <summary>
	/// The connection side of a mail client: opens the TCP connection that MailKit then talks over,
	/// remembers its end points, the session ID and the logged-in user, and turns MailKit's protocol
	/// log into entries of the client's <see cref="Log.Logger"/>, with passwords masked.
	/// </summary>
	internal sealed class ProtocolSession : IProtocolLogger
	{
		#region Constants

		/// <summary>
		/// Longest text kept in one read or write entry; the entry's Size still counts every byte.
		/// </summary>
		private const int MAX_ENTRY_TEXT = 512;

		private const string SECRET_MASK = "********";

		#endregion

		#region Fields

		private readonly string id = Guid.NewGuid().ToString("N");
		private Logger logger;
		private IPEndPoint localEndPoint;
		private IPEndPoint remoteEndPoint;
		private IIdentity userIdentity;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the logger that receives the entries; null writes none.
		/// </summary>
		public Logger Logger
		{
			get { return this.logger; }
			set { this.logger = value; }
		}

		/// <summary>
		/// Gets or sets the user the session logged in as; null before login.
		/// </summary>
		public IIdentity UserIdentity
		{
			get { return this.userIdentity; }
			set { this.userIdentity = value; }
		}

		/// <summary>
		/// Gets or sets the detector with which MailKit marks the secrets in what the client sends.
		/// </summary>
		public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Opens a TCP connection to the host, trying each of its addresses in turn.
		/// </summary>
		/// <param name="host">Host name or address of the server.</param>
		/// <param name="port">TCP port of the server.</param>
		/// <returns>The connected socket.</returns>
		public Socket Connect(string host, int port)
		{
			if (string.IsNullOrEmpty(host))
			{
				throw new ArgumentException("The host name must be given.", "host");
			}
			if (port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
			{
				throw new ArgumentOutOfRangeException("port", port, "The port must lie between 0 and 65535.");
			}

			WriteText(string.Format("Connecting to {0}:{1}.", host, port));
			SocketException lastError = null;
			foreach (IPAddress address in Dns.GetHostAddresses(host))
			{
				Socket socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				try
				{
					socket.Connect(new IPEndPoint(address, port));
				}
				catch (SocketException exc)
				{
					socket.Close();
					lastError = exc;
					continue;
				}

				this.localEndPoint = (IPEndPoint)socket.LocalEndPoint;
				this.remoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;
				WriteText(string.Format("Connected to {0} from {1}.", this.remoteEndPoint, this.localEndPoint));
				return socket;
			}

			if (lastError != null)
			{
				throw lastError;
			}
			throw new SocketException((int)SocketError.HostNotFound);
		}

		/// <summary>
		/// Notes the end of the connection and forgets its end points and user.
		/// </summary>
		public void Disconnected()
		{
			WriteText("Disconnected.");
			this.localEndPoint = null;
			this.remoteEndPoint = null;
			this.userIdentity = null;
		}

		/// <summary>
		/// Writes an entry for an error that ended an operation.
		/// </summary>
		/// <param name="exception">The error.</param>
		public void WriteException(Exception exception)
		{
			Write(LogEntryType.Exception, 0, exception.Message, exception);
		}

		/// <summary>
		/// Writes a note of the client itself.
		/// </summary>
		/// <param name="text">The note.</param>
		public void WriteText(string text)
		{
			Write(LogEntryType.Text, 0, text, null);
		}

		private void Write(LogEntryType entryType, long size, string text, Exception exception)
		{
			Logger target = this.logger;
			if (target != null)
			{
				target.AddEntry(new LogEntry(entryType, this.id, this.userIdentity, size, text, exception,
					this.localEndPoint, this.remoteEndPoint));
			}
		}

		private void WriteData(LogEntryType entryType, byte[] buffer, int offset, int count, bool maskSecrets)
		{
			if (this.logger == null)
			{
				return;
			}

			StringBuilder text = new StringBuilder();
			int index = offset;
			IList<AuthenticationSecret> secrets = null;
			if (maskSecrets && this.AuthenticationSecretDetector != null)
			{
				secrets = this.AuthenticationSecretDetector.DetectSecrets(buffer, offset, count);
			}
			if (secrets != null)
			{
				foreach (AuthenticationSecret secret in secrets)
				{
					text.Append(Encoding.UTF8.GetString(buffer, index, secret.StartIndex - index));
					text.Append(SECRET_MASK);
					index = secret.StartIndex + secret.Length;
				}
			}
			text.Append(Encoding.UTF8.GetString(buffer, index, offset + count - index));

			if (text.Length > MAX_ENTRY_TEXT)
			{
				text.Length = MAX_ENTRY_TEXT;
				text.AppendFormat("... ({0} bytes in all)", count);
			}
			Write(entryType, count, text.ToString(), null);
		}

		#endregion

		#region IProtocolLogger Members

		/// <summary>
		/// Notes the start of the protocol session on the given server.
		/// </summary>
		/// <param name="uri">The server, as MailKit names it.</param>
		public void LogConnect(Uri uri)
		{
			WriteText("Session started with " + uri + ".");
		}

		/// <summary>
		/// Writes what the client sent, with passwords masked.
		/// </summary>
		public void LogClient(byte[] buffer, int offset, int count)
		{
			WriteData(LogEntryType.Write, buffer, offset, count, true);
		}

		/// <summary>
		/// Writes what the server sent.
		/// </summary>
		public void LogServer(byte[] buffer, int offset, int count)
		{
			WriteData(LogEntryType.Read, buffer, offset, count, false);
		}

		/// <summary>
		/// Called by MailKit when its client is disposed: detaches the logger, so that the
		/// disposed session writes no more entries.
		/// </summary>
		public void Dispose()
		{
			this.logger = null;
		}

		#endregion
	}
}
