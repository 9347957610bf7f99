using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// A MIME message (RFC 2045, RFC 5322): its main entity, which holds the message header, and the
	/// entities below it. Messages are parsed and written by MimeKit.
	/// </summary>
	public class Mime
	{
		#region Fields

		/// <summary>
		/// How messages and headers are written: lines end in CRLF, as SMTP and the mail stores want them.
		/// </summary>
		internal static readonly FormatOptions WireFormat = CreateWireFormat();

		private readonly MimeEntity mainEntity;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new message: an empty text/plain main entity with MIME-Version, Date (now) and
		/// a new Message-ID.
		/// </summary>
		public Mime()
		{
			MimePart body = new MimePart("text", "plain");
			body.Headers.Add(HeaderId.MimeVersion, "1.0");
			body.Headers.Add(HeaderId.MessageId, "<" + MimeKit.Utils.MimeUtils.GenerateMessageId() + ">");
			this.mainEntity = new MimeEntity(body, null);
			this.mainEntity.Date = DateTime.Now;
		}

		private Mime(MimeEntity mainEntity)
		{
			this.mainEntity = mainEntity;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the main entity, which holds the message header.
		/// </summary>
		public MimeEntity MainEntity
		{
			get { return this.mainEntity; }
		}

		/// <summary>
		/// Gets every entity of the message, the main entity first, each multipart entity followed by
		/// its children (depth first). An attached message (message/rfc822) counts as one entity.
		/// </summary>
		public MimeEntity[] MimeEntities
		{
			get
			{
				List<MimeEntity> entities = new List<MimeEntity>();
				Collect(this.mainEntity, entities);
				return entities.ToArray();
			}
		}

		/// <summary>
		/// Gets the attachments: the single-part entities whose disposition is attachment, and those
		/// whose disposition is inline that have a file name or are not text, such as pictures that an
		/// HTML body shows. Inline text without a file name is part of the body, not an attachment.
		/// </summary>
		public MimeEntity[] Attachments
		{
			get
			{
				List<MimeEntity> attachments = new List<MimeEntity>();
				foreach (MimeEntity entity in this.MimeEntities)
				{
					if (IsAttachment(entity))
					{
						attachments.Add(entity);
					}
				}
				return attachments.ToArray();
			}
		}

		/// <summary>
		/// Gets the plain-text body: the text of the first text/plain entity that is not an attachment
		/// and has content; null when there is none.
		/// </summary>
		public string BodyText
		{
			get { return GetBody(MediaType_enum.Text_plain); }
		}

		/// <summary>
		/// Gets the HTML body: the text of the first text/html entity that is not an attachment and has
		/// content; null when there is none.
		/// </summary>
		public string BodyHtml
		{
			get { return GetBody(MediaType_enum.Text_html); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses a message.
		/// </summary>
		/// <param name="data">The message, as it came from the mail server.</param>
		/// <returns>The parsed message.</returns>
		public static Mime Parse(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			using (MemoryStream stream = new MemoryStream(data, false))
			{
				return Parse(stream);
			}
		}

		/// <summary>
		/// Parses a message from the current position of a stream to its end.
		/// </summary>
		/// <param name="stream">The stream that holds the message.</param>
		/// <returns>The parsed message.</returns>
		public static Mime Parse(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			MimeKit.MimeEntity root = MimeKit.MimeEntity.Load(ParserOptions.Default, stream);
			return new Mime(new MimeEntity(root, null));
		}

		/// <summary>
		/// Gets the message as it is sent: its lines end in CRLF, and every part is given a transfer
		/// encoding that keeps it within 7-bit ASCII.
		/// </summary>
		public byte[] ToByteData()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				MimeKit.MimeEntity root = this.mainEntity.Entity;
				root.Prepare(EncodingConstraint.SevenBit);
				root.WriteTo(WireFormat, stream);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Gets the message as it is sent, as text (see <see cref="ToByteData"/>).
		/// </summary>
		public string ToStringData()
		{
			return Encoding.UTF8.GetString(ToByteData());
		}

		private string GetBody(MediaType_enum mediaType)
		{
			foreach (MimeEntity entity in this.MimeEntities)
			{
				MimePart part = entity.Entity as MimePart;
				if (part != null && part.Content != null && entity.ContentType == mediaType && !IsAttachment(entity))
				{
					return entity.GetText();
				}
			}
			return null;
		}

		private static bool IsAttachment(MimeEntity entity)
		{
			if (entity.Entity is Multipart)
			{
				return false;
			}
			switch (entity.ContentDisposition)
			{
				case ContentDisposition_enum.Attachment:
					return true;
				case ContentDisposition_enum.Inline:
					return entity.ContentDisposition_FileName != null ||
						!string.Equals(entity.Entity.ContentType.MediaType, "text", StringComparison.OrdinalIgnoreCase);
				default:
					return false;
			}
		}

		private static void Collect(MimeEntity entity, List<MimeEntity> entities)
		{
			entities.Add(entity);
			foreach (MimeEntity child in entity.ChildEntities.Entities)
			{
				Collect(child, entities);
			}
		}

		private static FormatOptions CreateWireFormat()
		{
			FormatOptions options = FormatOptions.Default.Clone();
			options.NewLineFormat = NewLineFormat.Dos;
			return options;
		}

		#endregion
	}
}
