using System;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// The header fields of an entity. Field names match in any case, with or without the
	/// colon that ends them in the header ("Importance" and "Importance:" are the same field).
	/// </summary>
	public class HeaderFieldCollection
	{
		#region Fields

		private readonly MimeEntity owner;

		#endregion

		#region Constructors

		internal HeaderFieldCollection(MimeEntity owner)
		{
			this.owner = owner;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a field at the end of the header; a value outside ASCII is encoded (RFC 2047).
		/// </summary>
		/// <param name="name">Name of the field, such as X-Priority.</param>
		/// <param name="value">Value of the field.</param>
		public void Add(string name, string value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			string field = FieldName(name);
			this.owner.Entity.Headers.Add(field, value);
			this.owner.OnHeaderChanged(field);
		}

		/// <summary>
		/// Tells whether the header has a field of the given name.
		/// </summary>
		/// <param name="name">Name of the field.</param>
		public bool Contains(string name)
		{
			return this.owner.Entity.Headers.Contains(FieldName(name));
		}

		/// <summary>
		/// Gets the first field of the given name.
		/// </summary>
		/// <param name="name">Name of the field.</param>
		/// <returns>The field, or null when the header has none of that name.</returns>
		public HeaderField GetFirst(string name)
		{
			MimeKit.HeaderList headers = this.owner.Entity.Headers;
			int index = headers.IndexOf(FieldName(name));
			return index < 0 ? null : new HeaderField(headers[index]);
		}

		private static string FieldName(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			string field = name.Trim().TrimEnd(':').TrimEnd();
			if (field.Length == 0)
			{
				throw new ArgumentException("A header field needs a name.", "name");
			}
			return field;
		}

		#endregion
	}
}
