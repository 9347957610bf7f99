using Fenvolia.Net.IMAP.Client;
using MailKit;

namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// Fetches each whole message (RFC822); it reaches the handler's Rfc822 event, whose subscriber
	/// gives the stream to store the message in.
	/// </summary>
	public class IMAP_Fetch_DataItem_Rfc822 : IMAP_Fetch_DataItem
	{
		internal override void Deliver(IMAP_Client client, IMessageSummary message, IMAP_Client_FetchHandler handler)
		{
			IMAP_Client_Fetch_Rfc822_EArgs e = new IMAP_Client_Fetch_Rfc822_EArgs();
			handler.OnRfc822(e);
			if (e.Stream != null)
			{
				client.CopyMessage(message.UniqueId, e.Stream);
				e.OnStoringCompleted();
			}
		}
	}
}
