using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for Attachment.
	/// </summary>
	public class ServiceContractCustomNotificationAttachment : Generated.ServiceContractCustomNotificationAttachmentBase
	{
		/// <summary>
		/// Passes identifier 0 to the base without a load span.
		/// </summary>
		public ServiceContractCustomNotificationAttachment() : base(0) { }
		
		/// <summary>
		/// Each instance gets its own new load span built with false.
		/// </summary>
		public ServiceContractCustomNotificationAttachment(int identifier)
			: base(identifier, new ServiceContractCustomNotificationAttachmentLoadSpan(false))
		{
		}
		
        public ServiceContractCustomNotificationAttachment(int identifier, ServiceContractCustomNotificationAttachmentLoadSpan serviceContractCustomNotificationAttachmentLoadSpan)
			: base(identifier, serviceContractCustomNotificationAttachmentLoadSpan)
		{
		}

		#region Methods

		/// <summary>
		/// Adds nothing to the base.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
