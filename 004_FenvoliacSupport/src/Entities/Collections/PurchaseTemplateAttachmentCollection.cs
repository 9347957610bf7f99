using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseTemplateAttachment object.
	/// </summary>
	public class PurchaseTemplateAttachmentCollection : EntityList<PurchaseTemplateAttachment, PurchaseTemplateAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseTemplateAttachmentCollection()
        {
        }
	}
}
