namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// How EmailService secures its connection to a mail server. The values are those that
	/// OutboundEmailConnectionEncryptionTypes stores for an account (None 0, SSL 1, TLS 2), and
	/// callers compare the account's value with them as bytes.
	/// </summary>
	public enum EmailConnectionEncryptionType : byte
	{
		/// <summary>Plain text.</summary>
		None = 0,
		/// <summary>SSL/TLS from the start of the connection.</summary>
		SslTls = 1,
		/// <summary>Plain text, then upgraded with STARTTLS.</summary>
		Tls = 2
	}
}
