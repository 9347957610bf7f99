namespace Fenvolia.Net.Log
{
	/// <summary>
	/// Kinds of entries in a protocol session log.
	/// </summary>
	public enum LogEntryType
	{
		/// <summary>
		/// Data read from the server.
		/// </summary>
		Read,

		/// <summary>
		/// Data written to the server.
		/// </summary>
		Write,

		/// <summary>
		/// A note of the client itself, such as the start of a connection.
		/// </summary>
		Text,

		/// <summary>
		/// An error that ended an operation of the session.
		/// </summary>
		Exception
	}
}
