using System;

namespace Fenvolia.Net.IMAP.Client
{
	/// <summary>
	/// Receives the data of IMAP_Client.Fetch: for each message, first <see cref="NextMessage"/>,
	/// then one event for each item fetched, in the order the items were asked for.
	/// </summary>
	public class IMAP_Client_FetchHandler
	{
		#region Events

		/// <summary>
		/// Raised before the data of each message.
		/// </summary>
		public event EventHandler NextMessage;

		/// <summary>
		/// Raised with the unique ID of the message.
		/// </summary>
		public event EventHandler<EventArgs<long>> UID;

		/// <summary>
		/// Raised when the whole message is about to be read; set the event data's Stream to store it.
		/// </summary>
		public event EventHandler<IMAP_Client_Fetch_Rfc822_EArgs> Rfc822;

		#endregion

		#region Methods

		internal void OnNextMessage()
		{
			EventHandler handler = this.NextMessage;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void OnUID(EventArgs<long> e)
		{
			EventHandler<EventArgs<long>> handler = this.UID;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		internal void OnRfc822(IMAP_Client_Fetch_Rfc822_EArgs e)
		{
			EventHandler<IMAP_Client_Fetch_Rfc822_EArgs> handler = this.Rfc822;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion
	}
}
