namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// Values of the Content-Disposition header of a MIME entity (RFC 2183).
	/// </summary>
	public enum ContentDisposition_enum
	{
		/// <summary>The entity has no Content-Disposition header.</summary>
		NotSpecified,

		/// <summary>attachment: to be kept apart from the message body.</summary>
		Attachment,

		/// <summary>inline: to be shown with the message body.</summary>
		Inline,

		/// <summary>Another disposition, such as form-data; it cannot be set.</summary>
		Unknown
	}
}
