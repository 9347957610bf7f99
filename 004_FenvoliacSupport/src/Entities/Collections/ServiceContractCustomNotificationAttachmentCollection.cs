using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractCustomNotificationAttachment object.
	/// </summary>
	public class ServiceContractCustomNotificationAttachmentCollection : EntityList<ServiceContractCustomNotificationAttachment, ServiceContractCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractCustomNotificationAttachmentCollection()
        {
        }
	}
}
