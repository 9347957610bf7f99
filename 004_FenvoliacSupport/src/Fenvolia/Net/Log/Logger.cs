using System;

namespace Fenvolia.Net.Log
{
	/// <summary>
	/// Receives the protocol log of a mail client session and hands each entry to the
	/// subscribers of <see cref="WriteLog"/>. Attach one to a client through its Logger property.
	/// </summary>
	public class Logger
	{
		#region Events

		/// <summary>
		/// Raised for every entry the session writes, in the order written.
		/// </summary>
		public event EventHandler<WriteLogEventArgs> WriteLog;

		#endregion

		#region Methods

		/// <summary>
		/// Writes an entry: raises <see cref="WriteLog"/> with it.
		/// </summary>
		/// <param name="entry">The entry to write.</param>
		internal void AddEntry(LogEntry entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException("entry");
			}

			EventHandler<WriteLogEventArgs> handler = this.WriteLog;
			if (handler != null)
			{
				handler(this, new WriteLogEventArgs(entry));
			}
		}

		#endregion
	}
}
