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

		/// <summary>
		/// The names of the entity's properties, as the provider's ResolvePropertyName finds them
		/// in sort and filter text ("FileName DESC") before mapping them to columns.
		/// </summary>
		public static class PropertyNames
		{
			public const string Identifier = "Identifier";
			public const string FileName = "FileName";
			public const string FileType = "FileType";
			public const string FileSize = "FileSize";
			public const string FileData = "FileData";
			public const string Guid = "Guid";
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
