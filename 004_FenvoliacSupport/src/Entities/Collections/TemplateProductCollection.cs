using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the TemplateProduct object.
	/// </summary>
	public class TemplateProductCollection : EntityList<TemplateProduct, TemplateProductLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public TemplateProductCollection()
        {
        }
	}
}
