using System;
using System.IO;

namespace Fenvolia.Net.IMAP.Client
{
	/// <summary>
	/// Event data of IMAP_Client_FetchHandler.Rfc822: the subscriber sets <see cref="Stream"/>, the
	/// client writes the message into it and then raises <see cref="StoringCompleted"/>. A message
	/// whose Stream is left null is not read.
	/// </summary>
	public class IMAP_Client_Fetch_Rfc822_EArgs : EventArgs
	{
		#region Fields

		private Stream stream;

		#endregion

		#region Events

		/// <summary>
		/// Raised when the whole message has been written to <see cref="Stream"/>.
		/// </summary>
		public event EventHandler StoringCompleted;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the stream the message is written to.
		/// </summary>
		public Stream Stream
		{
			get { return this.stream; }
			set { this.stream = value; }
		}

		#endregion

		#region Methods

		internal void OnStoringCompleted()
		{
			EventHandler handler = this.StoringCompleted;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
