using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseTemplate object.
	/// </summary>
	public class PurchaseTemplateCollection : EntityList<PurchaseTemplate, PurchaseTemplateLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseTemplateCollection()
        {
        }
	}
}
