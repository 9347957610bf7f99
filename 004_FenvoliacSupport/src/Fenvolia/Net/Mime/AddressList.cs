using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// The mailboxes of an address header (From, To, Cc, Bcc); the members of a group are listed as
	/// mailboxes of their own. A list read from or assigned to an entity stays bound to that header:
	/// a mailbox added to it is written to the header too.
	/// </summary>
	public class AddressList : IEnumerable<MailboxAddress>
	{
		#region Fields

		private readonly List<MailboxAddress> mailboxes = new List<MailboxAddress>();
		private MimeEntity owner;
		private string field;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an empty list.
		/// </summary>
		public AddressList()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of mailboxes.
		/// </summary>
		public int Count
		{
			get { return this.mailboxes.Count; }
		}

		/// <summary>
		/// Gets the mailbox at the given position.
		/// </summary>
		/// <param name="index">Position, from 0.</param>
		public MailboxAddress this[int index]
		{
			get { return this.mailboxes[index]; }
		}

		/// <summary>
		/// Gets a copy of the mailboxes, in header order.
		/// </summary>
		public MailboxAddress[] Mailboxes
		{
			get { return this.mailboxes.ToArray(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a mailbox at the end, and to the header the list is bound to.
		/// </summary>
		/// <param name="mailbox">The mailbox to add.</param>
		public void Add(MailboxAddress mailbox)
		{
			if (mailbox == null)
			{
				throw new ArgumentNullException("mailbox");
			}
			this.mailboxes.Add(mailbox);
			if (this.owner != null)
			{
				this.owner.WriteAddressList(this.field, this);
			}
		}

		/// <summary>
		/// Gets the mailboxes as one comma-separated text, such as "Doe, Jane" &lt;jane@example.com&gt;, bob@example.com.
		/// </summary>
		public string ToAddressListString()
		{
			return ToMimeKit().ToString();
		}

		/// <summary>
		/// Gets an enumerator over the mailboxes.
		/// </summary>
		public IEnumerator<MailboxAddress> GetEnumerator()
		{
			return this.mailboxes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Adds a mailbox read from the header, without writing the header again.
		/// </summary>
		internal void AddParsed(MailboxAddress mailbox)
		{
			this.mailboxes.Add(mailbox);
		}

		/// <summary>
		/// Binds the list to a header of an entity, unbinding it from the header it had.
		/// </summary>
		internal void Bind(MimeEntity entity, string headerField)
		{
			if (this.owner != null && (this.owner != entity || !string.Equals(this.field, headerField, StringComparison.OrdinalIgnoreCase)))
			{
				this.owner.ForgetAddressList(this.field, this);
			}
			this.owner = entity;
			this.field = headerField;
		}

		/// <summary>
		/// Gets MimeKit's form of the list.
		/// </summary>
		internal MimeKit.InternetAddressList ToMimeKit()
		{
			MimeKit.InternetAddressList list = new MimeKit.InternetAddressList();
			foreach (MailboxAddress mailbox in this.mailboxes)
			{
				list.Add(mailbox.ToMimeKit());
			}
			return list;
		}

		#endregion
	}
}
