using System;

namespace Fenvolia.Net.Log
{
	/// <summary>
	/// Event data of <see cref="Logger.WriteLog"/>: the entry just written.
	/// </summary>
	public class WriteLogEventArgs : EventArgs
	{
		#region Fields

		private readonly LogEntry logEntry;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the event data with the entry written.
		/// </summary>
		/// <param name="logEntry">The entry written.</param>
		public WriteLogEventArgs(LogEntry logEntry)
		{
			if (logEntry == null)
			{
				throw new ArgumentNullException("logEntry");
			}
			this.logEntry = logEntry;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the entry written.
		/// </summary>
		public LogEntry LogEntry
		{
			get { return this.logEntry; }
		}

		#endregion
	}
}
