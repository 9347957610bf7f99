/*
 * Data holder for an e-mail message, identified through EntityBase. Every address, the subject and
 * the body default to an empty string and are trimmed on assignment.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	public class Email : EntityBase, IAttachmentContainer
	{
		/// <summary>
		/// Protected so subclasses can set it directly, as the CorrespondenceTemplate GUID
		/// constructor does. Guid.Empty means none was assigned.
		/// </summary>
		protected System.Guid guid = System.Guid.Empty;

		private EmailPriority priority = EmailPriority.Normal;
		private string from = string.Empty;
		private string to = string.Empty;
		private string cc = string.Empty;
		private string bcc = string.Empty;
		private string subject = string.Empty;
		private string body = string.Empty;

		public Email() { }

		public Email(int identifier) : base(identifier) { }

		/// <summary>
		/// Gets or sets the e-mail GUID.
		/// </summary>
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public EmailPriority Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		/// <summary>
		/// Gets or sets the e-mail from address.
		/// </summary>
		public string From
		{
			get { return from; }
			// Trim is called on the incoming value, so assigning null throws
			// NullReferenceException here and in the other string setters; callers must pass an
			// empty string instead.
			set	{	from = value.Trim(); }
		}

		/// <summary>
		/// Gets or sets the e-mail to address.
		/// </summary>
		public string To
		{
			get { return to; }
			set	{	to = value.Trim(); }
		}

		/// <summary>
		/// Gets or sets the e-mail cc address.
		/// </summary>
		public string Cc
		{
			get { return cc; }
			set	{ cc = value.Trim(); }
		}

		/// <summary>
		/// Gets or sets the e-mail bcc address.
		/// </summary>
		public string Bcc
		{
			get { return bcc; }
			set	{ bcc = value.Trim(); }
		}

		/// <summary>
		/// Gets or sets the e-mail subject.
		/// </summary>
		public string Subject
		{
			get { return subject; }
			set	{ subject = value.Trim(); }
		}

		/// <summary>
		/// Gets or sets the e-mail body.
		/// </summary>
		public string Body
		{
			get { return body; }
			// Trimming also strips leading and trailing line breaks from the body, so blank lines
			// at either end of the text are not kept.
			set	{ body = value.Trim(); }
		}
	}
}
