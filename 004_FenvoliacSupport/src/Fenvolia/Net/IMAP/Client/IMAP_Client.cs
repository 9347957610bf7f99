using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Principal;
using Fenvolia.Net.Log;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;

namespace Fenvolia.Net.IMAP.Client
{
	/// <summary>
	/// An IMAP client (RFC 3501) that reads, flags and expunges the messages of a folder; MailKit
	/// talks the protocol. Disposing the client logs out and closes the connection.
	/// </summary>
	public class IMAP_Client : IDisposable
	{
		#region Fields

		private readonly ProtocolSession session = new ProtocolSession();
		private readonly ImapClient client;
		private IMailFolder folder;
		private IMAP_Client_SelectedFolder selectedFolder;
		private bool disposed;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a client that is not connected.
		/// </summary>
		public IMAP_Client()
		{
			this.client = new ImapClient(this.session);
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
		/// Gets the folder selected by <see cref="SelectFolder"/>; null before one is selected.
		/// </summary>
		public IMAP_Client_SelectedFolder SelectedFolder
		{
			get { return this.selectedFolder; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Connects to an IMAP server and reads its greeting.
		/// </summary>
		/// <param name="host">Host name or address of the server.</param>
		/// <param name="port">TCP port of the server, usually 143, or 993 with SSL.</param>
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
		/// Logs in, with the strongest method the server offers.
		/// </summary>
		/// <param name="userName">User name of the mailbox.</param>
		/// <param name="password">Password of the mailbox.</param>
		public void Login(string userName, string password)
		{
			ThrowIfDisposed();
			if (!this.client.IsConnected)
			{
				throw new InvalidOperationException("The client must be connected before it logs in.");
			}

			try
			{
				this.client.Authenticate(userName, password);
				this.session.UserIdentity = new GenericIdentity(userName, "IMAP");
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Selects a folder for reading and writing (SELECT). INBOX matches in any case.
		/// </summary>
		/// <param name="folder">Full name of the folder, such as Inbox.</param>
		public void SelectFolder(string folder)
		{
			ThrowIfDisposed();
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (!this.client.IsAuthenticated)
			{
				throw new InvalidOperationException("A folder can only be selected after login.");
			}

			try
			{
				IMailFolder mailFolder = string.Equals(folder, "INBOX", StringComparison.OrdinalIgnoreCase)
					? this.client.Inbox
					: this.client.GetFolder(folder);
				mailFolder.Open(FolderAccess.ReadWrite);
				this.folder = mailFolder;
				this.selectedFolder = new IMAP_Client_SelectedFolder(mailFolder);
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Fetches data of the messages of the selected folder that a set names, in folder order, and
		/// hands it to the handler.
		/// </summary>
		/// <param name="uid">True when the set holds unique IDs, false when it holds message numbers.</param>
		/// <param name="seqSet">The messages to fetch.</param>
		/// <param name="items">The data to fetch of each message.</param>
		/// <param name="handler">The handler that receives the data.</param>
		public void Fetch(bool uid, IMAP_SequenceSet seqSet, IMAP_Fetch_DataItem[] items, IMAP_Client_FetchHandler handler)
		{
			if (items == null)
			{
				throw new ArgumentNullException("items");
			}
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}

			try
			{
				foreach (IMessageSummary message in FindMessages(uid, seqSet))
				{
					handler.OnNextMessage();
					foreach (IMAP_Fetch_DataItem item in items)
					{
						item.Deliver(this, message, handler);
					}
				}
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Changes the flags of the messages of the selected folder that a set names (STORE).
		/// </summary>
		/// <param name="uid">True when the set holds unique IDs, false when it holds message numbers.</param>
		/// <param name="seqSet">The messages to change.</param>
		/// <param name="setType">How the flags are changed.</param>
		/// <param name="flags">The flags.</param>
		public void StoreMessageFlags(bool uid, IMAP_SequenceSet seqSet, IMAP_Flags_SetType setType, IMAP_MessageFlags flags)
		{
			if (setType != IMAP_Flags_SetType.Add)
			{
				throw new ArgumentOutOfRangeException("setType", setType, "Not a way of changing flags.");
			}

			MessageFlags messageFlags = MessageFlags.None;
			if ((flags & IMAP_MessageFlags.Deleted) != 0)
			{
				messageFlags |= MessageFlags.Deleted;
			}

			try
			{
				List<UniqueId> uids = new List<UniqueId>();
				foreach (IMessageSummary message in FindMessages(uid, seqSet))
				{
					uids.Add(message.UniqueId);
				}
				if (uids.Count > 0)
				{
					this.folder.AddFlags(uids, messageFlags, true);
				}
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Removes the messages flagged deleted from the selected folder (EXPUNGE).
		/// </summary>
		public void Expunge()
		{
			ThrowIfNoFolder();
			try
			{
				this.folder.Expunge();
			}
			catch (Exception exc)
			{
				this.session.WriteException(exc);
				throw;
			}
		}

		/// <summary>
		/// Logs out (LOGOUT) and closes the connection. A failure is written to the log, not thrown.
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
		/// Writes a whole message of the selected folder, as it is stored on the server, to a stream.
		/// </summary>
		internal void CopyMessage(UniqueId uid, Stream target)
		{
			using (Stream message = this.folder.GetStream(uid))
			{
				message.CopyTo(target);
			}
		}

		/// <summary>
		/// Gets the messages of the selected folder, with their unique IDs, that a set names.
		/// </summary>
		private List<IMessageSummary> FindMessages(bool uid, IMAP_SequenceSet seqSet)
		{
			if (seqSet == null)
			{
				throw new ArgumentNullException("seqSet");
			}
			ThrowIfNoFolder();

			List<IMessageSummary> found = new List<IMessageSummary>();
			if (this.folder.Count == 0)
			{
				return found;
			}

			IList<IMessageSummary> messages = this.folder.Fetch(0, -1, MessageSummaryItems.UniqueId);
			long largest = 0;
			foreach (IMessageSummary message in messages)
			{
				largest = Math.Max(largest, MessageNumber(message, uid));
			}
			foreach (IMessageSummary message in messages)
			{
				if (seqSet.Contains(MessageNumber(message, uid), largest))
				{
					found.Add(message);
				}
			}
			return found;
		}

		/// <summary>
		/// Gets the unique ID of a message, or its message number, which counts from 1.
		/// </summary>
		private static long MessageNumber(IMessageSummary message, bool uid)
		{
			if (uid)
			{
				return message.UniqueId.Id;
			}
			return message.Index + 1;
		}

		private void ThrowIfNoFolder()
		{
			ThrowIfDisposed();
			if (this.folder == null)
			{
				throw new InvalidOperationException("No folder is selected.");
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
