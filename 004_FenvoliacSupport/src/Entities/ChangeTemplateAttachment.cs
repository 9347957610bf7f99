/*
 * Entity for an attachment on a change template, adding only constructors and a read-only hook to
 * its generated base class.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Attachment stored on a change template.
	/// </summary>
	public class ChangeTemplateAttachment : Fenvolia.cSupport.Entities.Generated.ChangeTemplateAttachmentBase
	{
		#region Methods

		#region Constructors

		public ChangeTemplateAttachment()
			: base()
		{
		}

		/// <summary>
		/// Loads by identifier with a new load span built from false; pass a span to the next
		/// constructor to load otherwise.
		/// </summary>
		public ChangeTemplateAttachment(Int32 identifier)
			: base(identifier, new LoadSpans.ChangeTemplateAttachmentLoadSpan(false))
		{
		}

		public ChangeTemplateAttachment(Int32 identifier, LoadSpans.ChangeTemplateAttachmentLoadSpan changeTemplateAttachmentLoadSpan)
			: base(identifier, changeTemplateAttachmentLoadSpan)
		{
		}

		#endregion

		#region Internal Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion

		#endregion
	}
}
