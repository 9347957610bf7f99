using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;
using MimeKit.Utils;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// One entity of a MIME message (RFC 2045): its header fields, and either its data or, for a
	/// multipart entity, its child entities. The entity is kept as a MimeKit entity, which does the
	/// parsing, encoding and decoding; the main entity of a message holds the message's header too.
	/// </summary>
	public class MimeEntity
	{
		#region Constants

		private const string FIELD_FROM = "From";
		private const string FIELD_TO = "To";
		private const string FIELD_CC = "Cc";
		private const string FIELD_BCC = "Bcc";

		#endregion

		#region Fields

		private MimeKit.MimeEntity entity;
		private readonly MimeEntity parent;
		private readonly MimeEntityCollection childEntities;
		private readonly HeaderFieldCollection header;
		private readonly Dictionary<string, AddressList> addressLists = new Dictionary<string, AddressList>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Constructors

		/// <summary>
		/// Wraps a MimeKit entity and, for a multipart one, each of its children.
		/// </summary>
		/// <param name="entity">The MimeKit entity.</param>
		/// <param name="parent">The multipart entity that holds this one; null for a main entity.</param>
		internal MimeEntity(MimeKit.MimeEntity entity, MimeEntity parent)
		{
			this.entity = entity;
			this.parent = parent;
			this.childEntities = new MimeEntityCollection(this);
			this.header = new HeaderFieldCollection(this);

			Multipart multipart = entity as Multipart;
			if (multipart != null)
			{
				foreach (MimeKit.MimeEntity child in multipart)
				{
					this.childEntities.Attach(new MimeEntity(child, this));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the MimeKit entity that holds this entity's header and content.
		/// </summary>
		internal MimeKit.MimeEntity Entity
		{
			get { return this.entity; }
		}

		/// <summary>
		/// Gets the header fields.
		/// </summary>
		public HeaderFieldCollection Header
		{
			get { return this.header; }
		}

		/// <summary>
		/// Gets the header as it is written in the message: one "Name: value" line per field,
		/// folded lines kept, each ended by CRLF.
		/// </summary>
		public string HeaderString
		{
			get
			{
				using (MemoryStream stream = new MemoryStream())
				{
					this.entity.Headers.WriteTo(Mime.WireFormat, stream);
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
		}

		/// <summary>
		/// Gets the child entities; adding one makes this entity multipart.
		/// </summary>
		public MimeEntityCollection ChildEntities
		{
			get { return this.childEntities; }
		}

		/// <summary>
		/// Gets or sets the Subject, decoded; null when the header has none. Setting null removes it.
		/// </summary>
		public string Subject
		{
			get { return this.entity.Headers[HeaderId.Subject]; }
			set { SetUnstructured(HeaderId.Subject, value); }
		}

		/// <summary>
		/// Gets or sets the Date, in local time; <see cref="DateTime.MinValue"/> when the header has
		/// none or it cannot be read. Setting <see cref="DateTime.MinValue"/> removes the header.
		/// </summary>
		public DateTime Date
		{
			get
			{
				string value = this.entity.Headers[HeaderId.Date];
				DateTimeOffset date;
				if (value != null && DateUtils.TryParse(value, out date))
				{
					return date.LocalDateTime;
				}
				return DateTime.MinValue;
			}
			set
			{
				if (value == DateTime.MinValue)
				{
					this.entity.Headers.RemoveAll(HeaderId.Date);
					return;
				}
				TimeSpan offset = value.Kind == DateTimeKind.Utc ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(value);
				long utcTicks = value.Ticks - offset.Ticks;
				if (utcTicks < DateTime.MinValue.Ticks || utcTicks > DateTime.MaxValue.Ticks)
				{
					// A date at the very ends of the calendar has no UTC time in this zone: it is written as UTC.
					offset = TimeSpan.Zero;
				}
				DateTimeOffset date = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), offset);
				this.entity.Headers[HeaderId.Date] = DateUtils.FormatDate(date);
			}
		}

		/// <summary>
		/// Gets or sets the From mailboxes; null when the header has none. Setting null removes the header.
		/// </summary>
		public AddressList From
		{
			get { return GetAddressList(FIELD_FROM); }
			set { SetAddressList(FIELD_FROM, value); }
		}

		/// <summary>
		/// Gets or sets the To mailboxes; null when the header has none. Setting null removes the header.
		/// </summary>
		public AddressList To
		{
			get { return GetAddressList(FIELD_TO); }
			set { SetAddressList(FIELD_TO, value); }
		}

		/// <summary>
		/// Gets or sets the Cc mailboxes; null when the header has none. Setting null removes the header.
		/// </summary>
		public AddressList Cc
		{
			get { return GetAddressList(FIELD_CC); }
			set { SetAddressList(FIELD_CC, value); }
		}

		/// <summary>
		/// Gets or sets the Bcc mailboxes; null when the header has none. Setting null removes the header.
		/// </summary>
		public AddressList Bcc
		{
			get { return GetAddressList(FIELD_BCC); }
			set { SetAddressList(FIELD_BCC, value); }
		}

		/// <summary>
		/// Gets or sets the media type. An entity without a Content-Type header is text/plain (RFC 2045).
		/// Setting keeps the parameters of the Content-Type header; a multipart entity set to a single-part
		/// type drops its children, and a single-part entity set to a multipart type drops its data.
		/// </summary>
		public MediaType_enum ContentType
		{
			get { return MimeUtils.ParseMediaType(this.entity.ContentType.MediaType, this.entity.ContentType.MediaSubtype); }
			set
			{
				if (value == MediaType_enum.Unknown)
				{
					throw new ArgumentException("An unknown media type cannot be set; set ContentTypeString instead.", "value");
				}
				string mediaType = MimeUtils.MediaTypeToString(value);
				int slash = mediaType.IndexOf('/');
				SetMediaType(mediaType.Substring(0, slash), mediaType.Substring(slash + 1), null);
			}
		}

		/// <summary>
		/// Gets or sets the whole Content-Type value, such as text/plain; charset=utf-8. Setting a value
		/// changes the media type and sets the parameters it names, keeping the other parameters.
		/// </summary>
		public string ContentTypeString
		{
			get
			{
				string value = this.entity.Headers[HeaderId.ContentType];
				return value ?? this.entity.ContentType.MimeType;
			}
			set
			{
				MimeKit.ContentType contentType;
				if (value == null || !MimeKit.ContentType.TryParse(value, out contentType))
				{
					throw new ArgumentException("'" + value + "' is not a Content-Type value.", "value");
				}
				SetMediaType(contentType.MediaType, contentType.MediaSubtype, contentType.Parameters);
			}
		}

		/// <summary>
		/// Gets the charset parameter of the Content-Type header; null when there is none.
		/// </summary>
		public string ContentType_CharSet
		{
			get { return this.entity.ContentType.Charset; }
		}

		/// <summary>
		/// Sets the name parameter of the Content-Type header.
		/// </summary>
		public string ContentType_Name
		{
			set { this.entity.ContentType.Name = value; }
		}

		/// <summary>
		/// Gets or sets the disposition of the Content-Disposition header. Setting
		/// <see cref="ContentDisposition_enum.NotSpecified"/> removes the header; setting another
		/// disposition keeps its parameters, such as the file name.
		/// </summary>
		public ContentDisposition_enum ContentDisposition
		{
			get
			{
				MimeKit.ContentDisposition disposition = this.entity.ContentDisposition;
				if (disposition == null)
				{
					return ContentDisposition_enum.NotSpecified;
				}
				if (string.Equals(disposition.Disposition, MimeKit.ContentDisposition.Attachment, StringComparison.OrdinalIgnoreCase))
				{
					return ContentDisposition_enum.Attachment;
				}
				if (string.Equals(disposition.Disposition, MimeKit.ContentDisposition.Inline, StringComparison.OrdinalIgnoreCase))
				{
					return ContentDisposition_enum.Inline;
				}
				return ContentDisposition_enum.Unknown;
			}
			set
			{
				string name;
				switch (value)
				{
					case ContentDisposition_enum.NotSpecified:
						this.entity.ContentDisposition = null;
						return;
					case ContentDisposition_enum.Attachment:
						name = MimeKit.ContentDisposition.Attachment;
						break;
					case ContentDisposition_enum.Inline:
						name = MimeKit.ContentDisposition.Inline;
						break;
					default:
						throw new ArgumentException("Only attachment and inline dispositions can be set.", "value");
				}

				if (this.entity.ContentDisposition == null)
				{
					this.entity.ContentDisposition = new MimeKit.ContentDisposition(name);
				}
				else
				{
					this.entity.ContentDisposition.Disposition = name;
				}
			}
		}

		/// <summary>
		/// Gets or sets the file name: the filename parameter of Content-Disposition or, when it has
		/// none, the name parameter of Content-Type; null when neither is given. Setting it on an entity
		/// without a Content-Disposition header makes the entity an attachment.
		/// </summary>
		public string ContentDisposition_FileName
		{
			get
			{
				MimePart part = this.entity as MimePart;
				if (part != null)
				{
					return part.FileName;
				}
				MimeKit.ContentDisposition disposition = this.entity.ContentDisposition;
				if (disposition != null && disposition.FileName != null)
				{
					return disposition.FileName;
				}
				return this.entity.ContentType.Name;
			}
			set
			{
				if (this.entity.ContentDisposition == null)
				{
					this.entity.ContentDisposition = new MimeKit.ContentDisposition(MimeKit.ContentDisposition.Attachment);
				}
				this.entity.ContentDisposition.FileName = value;
			}
		}

		/// <summary>
		/// Gets or sets the Content-Description, decoded; null when the header has none.
		/// </summary>
		public string ContentDescription
		{
			get { return this.entity.Headers[HeaderId.ContentDescription]; }
			set { SetUnstructured(HeaderId.ContentDescription, value); }
		}

		/// <summary>
		/// Sets the Content-ID, with or without its angle brackets; null removes it.
		/// </summary>
		public string ContentID
		{
			set { this.entity.ContentId = value == null ? null : value.Trim().TrimStart('<').TrimEnd('>'); }
		}

		/// <summary>
		/// Sets the transfer encoding with which the data is written. Only a single-part entity has one.
		/// </summary>
		public ContentTransferEncoding_enum ContentTransferEncoding
		{
			set
			{
				MimePart part = this.entity as MimePart;
				if (part == null)
				{
					throw new InvalidOperationException("A " + this.entity.ContentType.MimeType + " entity has no transfer encoding of its own.");
				}
				part.ContentTransferEncoding = MimeUtils.ToContentEncoding(value);
			}
		}

		/// <summary>
		/// Gets or sets the data, decoded from its transfer encoding. A multipart entity has no data
		/// of its own: it gives null, and setting it fails. The data of an attached message
		/// (message/rfc822) is the whole message.
		/// </summary>
		public byte[] Data
		{
			get
			{
				MimePart part = this.entity as MimePart;
				if (part != null)
				{
					using (MemoryStream stream = new MemoryStream())
					{
						if (part.Content != null)
						{
							part.Content.DecodeTo(stream);
						}
						return stream.ToArray();
					}
				}

				MessagePart messagePart = this.entity as MessagePart;
				if (messagePart != null)
				{
					using (MemoryStream stream = new MemoryStream())
					{
						if (messagePart.Message != null)
						{
							messagePart.Message.WriteTo(Mime.WireFormat, stream);
						}
						return stream.ToArray();
					}
				}
				return null;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (this.entity is Multipart)
				{
					throw new InvalidOperationException("A multipart entity holds child entities, not data.");
				}
				if (!(this.entity is MimePart))
				{
					Replace(new MimePart(this.entity.ContentType.MediaType, this.entity.ContentType.MediaSubtype));
				}
				((MimePart)this.entity).Content = new MimeContent(new MemoryStream(value, false));
			}
		}

		/// <summary>
		/// Sets the data to a text, encoded in the charset of the Content-Type header; when the header
		/// names no charset the library can encode, the text is encoded in UTF-8 and the charset set so.
		/// </summary>
		public string DataText
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				Encoding encoding = null;
				if (this.entity.ContentType.Charset != null)
				{
					encoding = this.entity.ContentType.CharsetEncoding;
				}
				if (encoding == null)
				{
					this.entity.ContentType.Charset = "utf-8";
					encoding = new UTF8Encoding(false);
				}
				this.Data = encoding.GetBytes(value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the data to what remains of a stream, read to its end.
		/// </summary>
		/// <param name="stream">The stream to read.</param>
		public void DataFromStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			using (MemoryStream data = new MemoryStream())
			{
				stream.CopyTo(data);
				this.Data = data.ToArray();
			}
		}

		/// <summary>
		/// Gets the data as text, decoded with the charset of the Content-Type header, or as UTF-8
		/// (falling back to ISO-8859-1) when it names none.
		/// </summary>
		internal string GetText()
		{
			MimePart part = this.entity as MimePart;
			if (part == null || part.Content == null)
			{
				return string.Empty;
			}
			TextPart text = part as TextPart;
			if (text == null)
			{
				text = new TextPart(this.entity.ContentType.MediaSubtype);
				if (this.entity.ContentType.Charset != null)
				{
					text.ContentType.Charset = this.entity.ContentType.Charset;
				}
				text.Content = part.Content;
			}
			return text.Text;
		}

		/// <summary>
		/// Writes an address list to its header, in place of the header's earlier fields.
		/// </summary>
		internal void WriteAddressList(string field, AddressList list)
		{
			HeaderList headers = this.entity.Headers;
			int index = headers.IndexOf(field);
			headers.RemoveAll(field);
			if (list.Count == 0)
			{
				return;
			}

			string value = list.ToMimeKit().ToString();
			if (index < 0 || index > headers.Count)
			{
				headers.Add(field, value);
			}
			else
			{
				headers.Insert(index, field, value);
			}
		}

		/// <summary>
		/// Forgets a list that has been bound to another header.
		/// </summary>
		internal void ForgetAddressList(string field, AddressList list)
		{
			AddressList bound;
			if (this.addressLists.TryGetValue(field, out bound) && bound == list)
			{
				this.addressLists.Remove(field);
			}
		}

		/// <summary>
		/// Called when a field has been added through <see cref="Header"/>: an address list read
		/// earlier from that field is read again on next use.
		/// </summary>
		internal void OnHeaderChanged(string field)
		{
			this.addressLists.Remove(field);
		}

		private AddressList GetAddressList(string field)
		{
			AddressList list;
			if (this.addressLists.TryGetValue(field, out list))
			{
				return list;
			}
			if (!this.entity.Headers.Contains(field))
			{
				return null;
			}

			// Every field of the name counts: some mailers write To twice.
			list = new AddressList();
			foreach (Header candidate in this.entity.Headers)
			{
				if (!string.Equals(candidate.Field, field, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				byte[] raw = candidate.RawValue;
				InternetAddressList parsed;
				if (InternetAddressList.TryParse(ParserOptions.Default, raw, 0, raw.Length, out parsed))
				{
					foreach (MimeKit.MailboxAddress mailbox in parsed.Mailboxes)
					{
						list.AddParsed(new MailboxAddress(mailbox.Name, mailbox.Address));
					}
				}
			}
			list.Bind(this, field);
			this.addressLists[field] = list;
			return list;
		}

		private void SetAddressList(string field, AddressList list)
		{
			if (list == null)
			{
				this.entity.Headers.RemoveAll(field);
				this.addressLists.Remove(field);
				return;
			}
			list.Bind(this, field);
			this.addressLists[field] = list;
			WriteAddressList(field, list);
		}

		private void SetUnstructured(HeaderId id, string value)
		{
			if (value == null)
			{
				this.entity.Headers.RemoveAll(id);
			}
			else
			{
				this.entity.Headers[id] = value;
			}
		}

		/// <summary>
		/// Changes the media type, replacing the MimeKit entity by one of the right kind when the type
		/// moves between multipart, attached message and single part.
		/// </summary>
		private void SetMediaType(string mediaType, string mediaSubtype, ParameterList parameters)
		{
			mediaType = mediaType.ToLowerInvariant();
			mediaSubtype = mediaSubtype.ToLowerInvariant();
			bool toMultipart = mediaType == "multipart";

			if (toMultipart != (this.entity is Multipart) || this.entity is MessagePart)
			{
				MimeKit.MimeEntity replacement = toMultipart
					? (MimeKit.MimeEntity)new Multipart(mediaSubtype)
					: new MimePart(mediaType, mediaSubtype);
				foreach (Parameter parameter in this.entity.ContentType.Parameters)
				{
					if (!string.Equals(parameter.Name, "boundary", StringComparison.OrdinalIgnoreCase))
					{
						replacement.ContentType.Parameters[parameter.Name] = parameter.Value;
					}
				}
				Replace(replacement);
			}
			else
			{
				this.entity.ContentType.MediaType = mediaType;
				this.entity.ContentType.MediaSubtype = mediaSubtype;
			}

			if (parameters != null)
			{
				foreach (Parameter parameter in parameters)
				{
					this.entity.ContentType.Parameters[parameter.Name] = parameter.Value;
				}
			}
		}

		/// <summary>
		/// Puts another MimeKit entity in the place of this one: it takes over the header fields other
		/// than Content-Type, the data or the children where it can hold them, and the place in the parent.
		/// </summary>
		private void Replace(MimeKit.MimeEntity replacement)
		{
			MimeKit.MimeEntity current = this.entity;
			Multipart multipart = replacement as Multipart;
			foreach (Header field in current.Headers)
			{
				if (field.Id == HeaderId.ContentType || (multipart != null && field.Id == HeaderId.ContentTransferEncoding))
				{
					continue;
				}
				replacement.Headers.Add(field.Clone());
			}

			MimePart part = replacement as MimePart;
			if (multipart != null)
			{
				foreach (MimeEntity child in this.childEntities.Entities)
				{
					multipart.Add(child.Entity);
				}
			}
			else if (part != null)
			{
				this.childEntities.Entities.Clear();
				MimePart currentPart = current as MimePart;
				MessagePart currentMessage = current as MessagePart;
				if (currentPart != null)
				{
					part.Content = currentPart.Content;
				}
				else if (currentMessage != null && currentMessage.Message != null)
				{
					MemoryStream data = new MemoryStream();
					currentMessage.Message.WriteTo(Mime.WireFormat, data);
					data.Position = 0;
					part.Content = new MimeContent(data);
				}
			}

			if (this.parent != null)
			{
				Multipart parentMultipart = (Multipart)this.parent.entity;
				parentMultipart[parentMultipart.IndexOf(current)] = replacement;
			}
			this.entity = replacement;
		}

		#endregion
	}
}
