using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Product object.
	/// </summary>
	public class ProductCollection : EntityList<Product, ProductLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProductCollection()
        {
        }
	}
}
