using Fenvolia.Net.IMAP.Client;
using MailKit;

namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// An item of message data that IMAP_Client.Fetch is asked for.
	/// </summary>
	public abstract class IMAP_Fetch_DataItem
	{
		/// <summary>
		/// Delivers this item of a fetched message to the handler.
		/// </summary>
		/// <param name="client">The client that fetches, which reads message data from the server.</param>
		/// <param name="message">The message, with its unique ID.</param>
		/// <param name="handler">The handler that receives the data.</param>
		internal abstract void Deliver(IMAP_Client client, IMessageSummary message, IMAP_Client_FetchHandler handler);
	}
}
