using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseCustomNotificationAttachment object.
	/// </summary>
	public class PurchaseCustomNotificationAttachmentCollection : EntityList<PurchaseCustomNotificationAttachment, PurchaseCustomNotificationAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseCustomNotificationAttachmentCollection()
        {
        }
	}
}
