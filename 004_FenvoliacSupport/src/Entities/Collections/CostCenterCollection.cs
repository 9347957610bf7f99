using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CostCenter object.
	/// </summary>
	public class CostCenterCollection : EntityList<CostCenter, CostCenterLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CostCenterCollection()
        {
        }
	}
}
