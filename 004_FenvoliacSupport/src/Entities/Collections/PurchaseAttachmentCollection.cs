using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseAttachment object.
	/// </summary>
	public class PurchaseAttachmentCollection : EntityList<PurchaseAttachment, PurchaseAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseAttachmentCollection()
        {
        }
	}
}
