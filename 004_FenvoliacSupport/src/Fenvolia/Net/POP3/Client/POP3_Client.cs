using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Principal;
using Fenvolia.Net.Log;
using MailKit.Net.Pop3;
using MailKit.Security;

namespace Fenvolia.Net.POP3.Client
{
	/// <summary>
	/// A POP3 client (RFC 1939) that reads and deletes the messages of a mailbox; MailKit talks the
	/// protocol. Messages marked for deletion are deleted by the server when the client is disposed,
	/// which ends the session with QUIT.
	/// </summary>
	public class POP3_Client : IDisposable
	{
		#region Fields

		private readonly ProtocolSession session = new ProtocolSession();
		private readonly Pop3Client client;
		private POP3_ClientMessageCollection messages;
		private bool disposed;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a client that is not connected.
		/// </summary>
		public POP3_Client()
		{
			this.client = new Pop3Client(this.session);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the logger that receives the session's protocol log; null keeps no log.
		/// </summary>
		public Logger Logger
		{
			get { return this.session.Logger; }
			set { this.session.Logger = value; }
		}

		/// <summary>
		/// Gets the messages of the mailbox, as they stood at the first call after login.
		/// </summary>
		public POP3_ClientMessageCollection Messages
		{
			get
			{
				ThrowIfDisposed();
				if (!this.client.IsAuthenticated)
				{
					throw new InvalidOperationException("The messages can only be listed after authentication.");
				}
				if (this.messages == null)
				{
					this.messages = new POP3_ClientMessageCollection(this, this.client.Count);
				}
				return this.messages;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Connects to a POP3 server and reads its greeting.
		/// </summary>
		/// <param name="host">Host name or address of the server.</param>
		/// <param name="port">TCP port of the server, usually 110, or 995 with SSL.</param>
		/// <param name="ssl">True to speak SSL/TLS from the start of the connection.</param>
		public void Connect(string host, int port, bool ssl)
		{
			ThrowIfDisposed();
			if (this.client.IsConnected)
			{
				throw new InvalidOperationException("The client is already connected.");
			}

			Socket socket = null;
			try
			{
				socket = this.session.Connect(host, port);
				this.client.Connect(socket, host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
			}
			catch (Exception exc)
			{
				if (socket != null && !this.client.IsConnected)
				{
					socket.Close();
				}
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Logs in to the mailbox, with the strongest method the server offers.
		/// </summary>
		/// <param name="userName">User name of the mailbox.</param>
		/// <param name="password">Password of the mailbox.</param>
		/// <param name="tryApop">True to allow APOP, when the server offers it; false never sends it.</param>
		public void Authenticate(string userName, string password, bool tryApop)
		{
			ThrowIfDisposed();
			if (!this.client.IsConnected)
			{
				throw new InvalidOperationException("The client must be connected before it authenticates.");
			}

			try
			{
				if (!tryApop)
				{
					this.client.AuthenticationMechanisms.Remove("APOP");
				}
				this.client.Authenticate(userName, password);
				this.session.UserIdentity = new GenericIdentity(userName, "POP3");
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Ends the session with QUIT, upon which the server deletes the messages marked for deletion,
		/// and closes the connection. A failure is written to the log, not thrown.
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
		/// Gets a message as it is stored on the server.
		/// </summary>
		/// <param name="index">Position of the message in the mailbox, from 0.</param>
		internal byte[] GetMessageData(int index)
		{
			ThrowIfDisposed();
			try
			{
				using (Stream message = this.client.GetStream(index))
				using (MemoryStream data = new MemoryStream())
				{
					message.CopyTo(data);
					return data.ToArray();
				}
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Marks a message for deletion (DELE).
		/// </summary>
		/// <param name="index">Position of the message in the mailbox, from 0.</param>
		internal void DeleteMessage(int index)
		{
			ThrowIfDisposed();
			try
			{
				this.client.DeleteMessage(index);
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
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
