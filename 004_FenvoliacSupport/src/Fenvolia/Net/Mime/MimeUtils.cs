using System;
using System.Collections.Generic;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// Conversions between the library's MIME enumerations and their textual forms.
	/// </summary>
	public static class MimeUtils
	{
		#region Fields

		private static readonly Dictionary<MediaType_enum, string> mediaTypes = new Dictionary<MediaType_enum, string>
		{
			{ MediaType_enum.Text_plain, "text/plain" },
			{ MediaType_enum.Text_html, "text/html" },
			{ MediaType_enum.Text_xml, "text/xml" },
			{ MediaType_enum.Text_rtf, "text/rtf" },
			{ MediaType_enum.Image_gif, "image/gif" },
			{ MediaType_enum.Image_jpeg, "image/jpeg" },
			{ MediaType_enum.Image_png, "image/png" },
			{ MediaType_enum.Image_bmp, "image/bmp" },
			{ MediaType_enum.Image_tiff, "image/tiff" },
			{ MediaType_enum.Application_octet_stream, "application/octet-stream" },
			{ MediaType_enum.Application_pdf, "application/pdf" },
			{ MediaType_enum.Application_zip, "application/zip" },
			{ MediaType_enum.Application_msword, "application/msword" },
			{ MediaType_enum.Application_vnd_ms_excel, "application/vnd.ms-excel" },
			{ MediaType_enum.Message_rfc822, "message/rfc822" },
			{ MediaType_enum.Multipart_mixed, "multipart/mixed" },
			{ MediaType_enum.Multipart_alternative, "multipart/alternative" },
			{ MediaType_enum.Multipart_related, "multipart/related" },
			{ MediaType_enum.Multipart_signed, "multipart/signed" }
		};

		private static readonly Dictionary<string, MediaType_enum> mediaTypeValues = CreateMediaTypeValues();

		#endregion

		#region Methods

		/// <summary>
		/// Gets the type/subtype text of a media type. <see cref="MediaType_enum.Text"/> gives text/plain
		/// and <see cref="MediaType_enum.Unknown"/> gives application/octet-stream, the types that
		/// RFC 2046 says to treat such content as.
		/// </summary>
		/// <param name="mediaType">The media type.</param>
		/// <returns>The media type in the form type/subtype, such as image/png.</returns>
		public static string MediaTypeToString(MediaType_enum mediaType)
		{
			string text;
			if (mediaTypes.TryGetValue(mediaType, out text))
			{
				return text;
			}
			switch (mediaType)
			{
				case MediaType_enum.Text:
					return "text/plain";
				case MediaType_enum.Unknown:
					return "application/octet-stream";
				default:
					throw new ArgumentOutOfRangeException("mediaType", mediaType, "Not a media type.");
			}
		}

		/// <summary>
		/// Gets the media type named by a type and a subtype, in any case.
		/// </summary>
		/// <param name="type">The top-level type, such as text.</param>
		/// <param name="subtype">The subtype, such as html.</param>
		internal static MediaType_enum ParseMediaType(string type, string subtype)
		{
			MediaType_enum value;
			if (mediaTypeValues.TryGetValue((type + "/" + subtype).ToLowerInvariant(), out value))
			{
				return value;
			}
			return string.Equals(type, "text", StringComparison.OrdinalIgnoreCase) ? MediaType_enum.Text : MediaType_enum.Unknown;
		}

		/// <summary>
		/// Gets MimeKit's value of a transfer encoding.
		/// </summary>
		internal static MimeKit.ContentEncoding ToContentEncoding(ContentTransferEncoding_enum encoding)
		{
			switch (encoding)
			{
				case ContentTransferEncoding_enum.QuotedPrintable:
					return MimeKit.ContentEncoding.QuotedPrintable;
				case ContentTransferEncoding_enum.Base64:
					return MimeKit.ContentEncoding.Base64;
				default:
					throw new ArgumentOutOfRangeException("encoding", encoding, "Not a transfer encoding.");
			}
		}

		private static Dictionary<string, MediaType_enum> CreateMediaTypeValues()
		{
			Dictionary<string, MediaType_enum> values = new Dictionary<string, MediaType_enum>();
			foreach (KeyValuePair<MediaType_enum, string> pair in mediaTypes)
			{
				values.Add(pair.Value, pair.Key);
			}
			// Names that mail programs use for the same types.
			values.Add("application/rtf", MediaType_enum.Text_rtf);
			values.Add("image/pjpeg", MediaType_enum.Image_jpeg);
			values.Add("application/x-zip-compressed", MediaType_enum.Application_zip);
			return values;
		}

		#endregion
	}
}
