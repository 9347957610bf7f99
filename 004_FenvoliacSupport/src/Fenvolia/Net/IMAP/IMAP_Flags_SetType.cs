namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// How IMAP_Client.StoreMessageFlags changes the flags of messages.
	/// </summary>
	public enum IMAP_Flags_SetType
	{
		/// <summary>
		/// The given flags are added to those the messages have (STORE +FLAGS).
		/// </summary>
		Add
	}
}
