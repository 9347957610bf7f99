using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MailKit.Net.Smtp;
using MailKit.Security;

namespace Fenvolia.Net.SMTP.Client
{
	/// <summary>
	/// An SMTP client (RFC 5321) that sends one message at a time; MailKit talks the protocol.
	/// The envelope given by <see cref="MailFrom"/> and <see cref="RcptTo"/> is sent to the server
	/// together with the message by <see cref="SendMessage"/>, so a sender or recipient that the
	/// server refuses is reported there. Disposing the client ends the session with QUIT.
	/// </summary>
	public class SMTP_Client : IDisposable
	{
		#region Fields

		private readonly ProtocolSession session = new ProtocolSession();
		private readonly SmtpClient client = new SmtpClient();
		private readonly List<MimeKit.MailboxAddress> recipients = new List<MimeKit.MailboxAddress>();
		private MimeKit.MailboxAddress sender;

		/// <summary>
		/// A plain connection whose SMTP session has not started yet: it starts with the next
		/// command, or with <see cref="StartTLS"/>, which must be the first.
		/// </summary>
		private Socket pendingSocket;

		private string host;
		private int port;
		private bool disposed;

		#endregion

		#region Properties

		/// <summary>
		/// Gets whether the client is connected to the server.
		/// </summary>
		public bool IsConnected
		{
			get { return this.client.IsConnected || (this.pendingSocket != null && this.pendingSocket.Connected); }
		}

		/// <summary>
		/// Gets the largest message, in bytes, that the server accepts (its SIZE extension); 0 when
		/// it names no limit.
		/// </summary>
		public long MaxAllowedMessageSize
		{
			get
			{
				StartSession(SecureSocketOptions.None);
				return this.client.MaxSize;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Connects to an SMTP server without SSL; the session can be made secure with <see cref="StartTLS"/>.
		/// </summary>
		/// <param name="host">Host name or address of the server.</param>
		/// <param name="port">TCP port of the server, usually 25 or 587.</param>
		public void Connect(string host, int port)
		{
			Connect(host, port, false);
		}

		/// <summary>
		/// Connects to an SMTP server.
		/// </summary>
		/// <param name="host">Host name or address of the server.</param>
		/// <param name="port">TCP port of the server, usually 25, 587, or 465 with SSL.</param>
		/// <param name="ssl">True to speak SSL/TLS from the start of the connection.</param>
		public void Connect(string host, int port, bool ssl)
		{
			ThrowIfDisposed();
			if (this.IsConnected)
			{
				throw new InvalidOperationException("The client is already connected.");
			}

			Socket socket = this.session.Connect(host, port);
			this.host = host;
			this.port = port;
			this.pendingSocket = socket;
			if (ssl)
			{
				StartSession(SecureSocketOptions.SslOnConnect);
			}
		}

		/// <summary>
		/// Makes the session secure with STARTTLS (RFC 3207); it must come right after <see cref="Connect(string, int)"/>.
		/// </summary>
		public void StartTLS()
		{
			ThrowIfDisposed();
			if (this.pendingSocket == null)
			{
				throw new InvalidOperationException(this.client.IsConnected
					? "STARTTLS must be the first command of the session."
					: "The client is not connected.");
			}
			StartSession(SecureSocketOptions.StartTls);
		}

		/// <summary>
		/// Logs in to the server, with the strongest method it offers (SMTP AUTH, RFC 4954).
		/// </summary>
		/// <param name="userName">User name.</param>
		/// <param name="password">Password.</param>
		public void Authenticate(string userName, string password)
		{
			StartSession(SecureSocketOptions.None);
			this.client.Authenticate(userName, password);
		}

		/// <summary>
		/// Begins a message: gives its sender, and its size, which must be within what the server accepts.
		/// Recipients given before are forgotten.
		/// </summary>
		/// <param name="from">The sender's address, with or without display name.</param>
		/// <param name="messageSize">Size of the message in bytes; 0 or less when not known.</param>
		public void MailFrom(string from, long messageSize)
		{
			StartSession(SecureSocketOptions.None);
			MimeKit.MailboxAddress mailbox = ParseMailbox(from, "from");
			if (messageSize > 0 && this.client.MaxSize > 0 && messageSize > this.client.MaxSize)
			{
				throw new InvalidOperationException(string.Format("The message of {0} bytes is larger than the {1} bytes the server accepts.",
					messageSize, this.client.MaxSize));
			}
			this.sender = mailbox;
			this.recipients.Clear();
		}

		/// <summary>
		/// Adds a recipient of the message begun by <see cref="MailFrom"/>.
		/// </summary>
		/// <param name="to">The recipient's address.</param>
		public void RcptTo(string to)
		{
			ThrowIfDisposed();
			if (this.sender == null)
			{
				throw new InvalidOperationException("MailFrom must come before RcptTo.");
			}
			this.recipients.Add(ParseMailbox(to, "to"));
		}

		/// <summary>
		/// Sends the message to the recipients given by <see cref="RcptTo"/>, from the sender given by
		/// <see cref="MailFrom"/>. The Bcc header, if any, is not sent.
		/// </summary>
		/// <param name="message">The message, read from its current position to its end.</param>
		public void SendMessage(Stream message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			ThrowIfDisposed();
			if (this.sender == null)
			{
				throw new InvalidOperationException("MailFrom must come before SendMessage.");
			}
			if (this.recipients.Count == 0)
			{
				throw new InvalidOperationException("RcptTo must give at least one recipient before SendMessage.");
			}

			MimeKit.MimeMessage mimeMessage = MimeKit.MimeMessage.Load(message);
			this.client.Send(mimeMessage, this.sender, this.recipients);
			this.sender = null;
			this.recipients.Clear();
		}

		/// <summary>
		/// Ends the session with QUIT and closes the connection. A failure of QUIT is not thrown:
		/// the message, if sent, was accepted before it.
		/// </summary>
		public void Dispose()
		{
			if (this.disposed)
			{
				return;
			}
			this.disposed = true;

			try
			{
				if (this.pendingSocket != null)
				{
					this.pendingSocket.Close();
					this.pendingSocket = null;
				}
				if (this.client.IsConnected)
				{
					this.client.Disconnect(true);
				}
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
			}
			finally
			{
				this.session.Disconnected();
				this.client.Dispose();
			}
		}

		/// <summary>
		/// Starts the SMTP session on the connection opened by Connect, unless it has started already.
		/// </summary>
		/// <param name="options">How the session is secured.</param>
		private void StartSession(SecureSocketOptions options)
		{
			ThrowIfDisposed();
			if (this.client.IsConnected)
			{
				return;
			}
			if (this.pendingSocket == null)
			{
				throw new InvalidOperationException("The client is not connected.");
			}

			Socket socket = this.pendingSocket;
			this.pendingSocket = null;
			try
			{
				this.client.Connect(socket, this.host, this.port, options);
			}
			catch
			{
				socket.Close();
				throw;
			}
		}

		private static MimeKit.MailboxAddress ParseMailbox(string address, string parameterName)
		{
			MimeKit.MailboxAddress mailbox;
			if (address == null || !MimeKit.MailboxAddress.TryParse(address, out mailbox))
			{
				throw new ArgumentException("'" + address + "' is not an e-mail address.", parameterName);
			}
			return mailbox;
		}

		private void ThrowIfDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		#endregion
	}
}
