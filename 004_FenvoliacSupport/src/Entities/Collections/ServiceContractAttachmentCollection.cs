using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ServiceContractAttachment object.
	/// </summary>
	public class ServiceContractAttachmentCollection : EntityList<ServiceContractAttachment, ServiceContractAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractAttachmentCollection()
        {
        }
	}
}
