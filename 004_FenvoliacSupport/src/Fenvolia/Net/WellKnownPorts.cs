namespace Fenvolia.Net
{
	/// <summary>
	/// The registered TCP ports of the mail protocols that the product talks.
	/// </summary>
	public static class WellKnownPorts
	{
		/// <summary>
		/// Simple Mail Transfer Protocol, RFC 5321.
		/// </summary>
		public const int SMTP = 25;
	}
}
