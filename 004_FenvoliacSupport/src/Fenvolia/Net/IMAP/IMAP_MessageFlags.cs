using System;

namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// System flags of IMAP messages (RFC 3501).
	/// </summary>
	[Flags]
	public enum IMAP_MessageFlags
	{
		/// <summary>No flag.</summary>
		None = 0,

		/// <summary>\Deleted: the message is removed by the next expunge.</summary>
		Deleted = 1
	}
}
