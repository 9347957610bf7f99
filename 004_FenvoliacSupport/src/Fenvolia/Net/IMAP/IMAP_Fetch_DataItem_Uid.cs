using Fenvolia.Net.IMAP.Client;
using MailKit;

namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// Fetches the unique ID of each message (UID); it reaches the handler's UID event.
	/// </summary>
	public class IMAP_Fetch_DataItem_Uid : IMAP_Fetch_DataItem
	{
		internal override void Deliver(IMAP_Client client, IMessageSummary message, IMAP_Client_FetchHandler handler)
		{
			handler.OnUID(new EventArgs<long>(message.UniqueId.Id));
		}
	}
}
