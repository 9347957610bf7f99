using System;

namespace Fenvolia.Net.Mime
{
	/// <summary>
	/// A mailbox of an address header: an e-mail address and the display name that goes with it.
	/// </summary>
	public class MailboxAddress
	{
		#region Fields

		private readonly string displayName;
		private readonly string emailAddress;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a mailbox without a display name.
		/// </summary>
		/// <param name="emailAddress">The e-mail address, such as jane@example.com.</param>
		public MailboxAddress(string emailAddress)
			: this(string.Empty, emailAddress)
		{
		}

		/// <summary>
		/// Initializes a mailbox with a display name.
		/// </summary>
		/// <param name="displayName">The display name, such as Jane Doe; null is taken as none.</param>
		/// <param name="emailAddress">The e-mail address, such as jane@example.com.</param>
		public MailboxAddress(string displayName, string emailAddress)
		{
			if (emailAddress == null)
			{
				throw new ArgumentNullException("emailAddress");
			}
			this.displayName = displayName == null ? string.Empty : displayName.Trim();
			this.emailAddress = emailAddress.Trim();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the display name; an empty string when there is none.
		/// </summary>
		public string DisplayName
		{
			get { return this.displayName; }
		}

		/// <summary>
		/// Gets the e-mail address.
		/// </summary>
		public string EmailAddress
		{
			get { return this.emailAddress; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets MimeKit's form of the mailbox.
		/// </summary>
		internal MimeKit.MailboxAddress ToMimeKit()
		{
			return new MimeKit.MailboxAddress(this.displayName, this.emailAddress);
		}

		/// <summary>
		/// Gets the mailbox as it is written in a header, such as "Doe, Jane" &lt;jane@example.com&gt;,
		/// or the bare address when there is no display name.
		/// </summary>
		public override string ToString()
		{
			return ToMimeKit().ToString();
		}

		#endregion
	}
}
