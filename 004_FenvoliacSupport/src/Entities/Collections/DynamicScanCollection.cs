using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the DynamicScan object.
	/// </summary>
	public class DynamicScanCollection : EntityList<DynamicScan, DynamicScanLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public DynamicScanCollection()
        {
        }
	}
}
