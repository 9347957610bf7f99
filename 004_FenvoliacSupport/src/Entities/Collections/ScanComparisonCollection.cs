using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ScanComparison object.
	/// </summary>
	public class ScanComparisonCollection : EntityList<ScanComparison, ScanComparisonLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScanComparisonCollection()
        {
        }
	}
}
