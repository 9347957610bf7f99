using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the VendorProduct object.
	/// </summary>
	public class VendorProductCollection : EntityList<VendorProduct, VendorProductLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public VendorProductCollection()
        {
        }
	}
}
