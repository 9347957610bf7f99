using MailKit;

namespace Fenvolia.Net.IMAP.Client
{
	/// <summary>
	/// The folder an IMAP client has selected.
	/// </summary>
	public class IMAP_Client_SelectedFolder
	{
		#region Fields

		private readonly IMailFolder folder;

		#endregion

		#region Constructors

		internal IMAP_Client_SelectedFolder(IMailFolder folder)
		{
			this.folder = folder;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of messages in the folder, as the server last reported it.
		/// </summary>
		public int MessagesCount
		{
			get { return this.folder.Count; }
		}

		#endregion
	}
}
