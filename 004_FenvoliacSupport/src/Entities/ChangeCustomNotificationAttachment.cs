using System;

using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Entity for the ChangeCustomNotificationAttachment table/view.
	/// </summary>
	public class ChangeCustomNotificationAttachment : ChangeCustomNotificationAttachmentBase
	{
		/// <summary>
		/// Creates a new <see cref="ChangeCustomNotificationAttachment"/> instance.
		/// </summary>
		public ChangeCustomNotificationAttachment()
			: base( 0 )
		{
		}

		/// <summary>
		/// Creates a new <see cref="ChangeCustomNotificationAttachment"/> instance.
		/// </summary>
		public ChangeCustomNotificationAttachment( Int32 identifier )
			: base( identifier, new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan( false ) )
		{
		}

		/// <summary>
		/// Creates a new <see cref="ChangeCustomNotificationAttachment"/> instance.
		/// </summary>
		public ChangeCustomNotificationAttachment( Int32 identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNotificationAttachmentLoadSpan changeCustomNotificationAttachmentLoadSpan )
			: base( identifier, changeCustomNotificationAttachmentLoadSpan )
		{
		}

		/// <summary>
		/// Makes the entity ReadOnly
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only forwards to the base, so becoming read-only here behaves exactly as it does in
			// ChangeCustomNotificationAttachmentBase. Any steps specific to this entity would go
			// around this call.
			base.SetReadOnly();
		}
	}
}
