namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// Transfer encodings that a single-part entity can be given for sending (RFC 2045).
	/// </summary>
	public enum ContentTransferEncoding_enum
	{
		/// <summary>quoted-printable: for text that is mostly ASCII.</summary>
		QuotedPrintable,

		/// <summary>base64: for binary data and text of any kind.</summary>
		Base64
	}
}
