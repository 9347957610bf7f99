namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// Media types of MIME entities (RFC 2046). A type that is not listed reads as <see cref="Unknown"/>,
	/// a text type that is not listed as <see cref="Text"/>; the entity's ContentTypeString still
	/// holds the exact type.
	/// </summary>
	public enum MediaType_enum
	{
		/// <summary>A media type that is not listed here.</summary>
		Unknown,

		/// <summary>A text type that is not listed here, such as text/csv.</summary>
		Text,

		/// <summary>text/plain</summary>
		Text_plain,

		/// <summary>text/html</summary>
		Text_html,

		/// <summary>text/xml</summary>
		Text_xml,

		/// <summary>text/rtf</summary>
		Text_rtf,

		/// <summary>image/gif</summary>
		Image_gif,

		/// <summary>image/jpeg</summary>
		Image_jpeg,

		/// <summary>image/png</summary>
		Image_png,

		/// <summary>image/bmp</summary>
		Image_bmp,

		/// <summary>image/tiff</summary>
		Image_tiff,

		/// <summary>application/octet-stream</summary>
		Application_octet_stream,

		/// <summary>application/pdf</summary>
		Application_pdf,

		/// <summary>application/zip</summary>
		Application_zip,

		/// <summary>application/msword</summary>
		Application_msword,

		/// <summary>application/vnd.ms-excel</summary>
		Application_vnd_ms_excel,

		/// <summary>message/rfc822, a whole message carried as an attachment.</summary>
		Message_rfc822,

		/// <summary>multipart/mixed</summary>
		Multipart_mixed,

		/// <summary>multipart/alternative</summary>
		Multipart_alternative,

		/// <summary>multipart/related</summary>
		Multipart_related,

		/// <summary>multipart/signed</summary>
		Multipart_signed
	}
}
