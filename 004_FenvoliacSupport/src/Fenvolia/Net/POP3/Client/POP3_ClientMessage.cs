namespace Fenvolia.Net.POP3.Client
{
	/// <summary>
	/// A message of a POP3 mailbox.
	/// </summary>
	public class POP3_ClientMessage
	{
		#region Fields

		private readonly POP3_Client owner;
		private readonly int index;

		#endregion

		#region Constructors

		internal POP3_ClientMessage(POP3_Client owner, int index)
		{
			this.owner = owner;
			this.index = index;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Downloads the message (RETR), as it is stored on the server.
		/// </summary>
		public byte[] MessageToByte()
		{
			return this.owner.GetMessageData(this.index);
		}

		/// <summary>
		/// Marks the message for deletion (DELE); the server deletes it when the client ends the session.
		/// </summary>
		public void MarkForDeletion()
		{
			this.owner.DeleteMessage(this.index);
		}

		#endregion
	}
}
