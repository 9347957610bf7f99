namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// One field of an entity's header.
	/// </summary>
	public class HeaderField
	{
		#region Fields

		private readonly MimeKit.Header header;

		#endregion

		#region Constructors

		internal HeaderField(MimeKit.Header header)
		{
			this.header = header;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the value of the field, unfolded, with encoded words (RFC 2047) decoded.
		/// </summary>
		public string Value
		{
			get { return this.header.Value; }
		}

		#endregion
	}
}
